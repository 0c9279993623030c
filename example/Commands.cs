/*
 * Turns each input line into words, then into a reflective method call, a field or property write
 * or read on an object of the built scene, or a stretch of simulated time. Execute catches every
 * exception, so one bad line only prints an error. Split tokenizes the line and Run dispatches on
 * the first word. Call and the set branch both rely on Convert to turn words into parameter and
 * member types, and on Show to print results. Objects are resolved through OfficeScene.Find, so
 * the scene must be built before the first command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's commands, one a line, standing in for the clicks, typing and inspector of the engine:
///   call OBJECT METHOD [ARG...]        the public method on OBJECT's component that has it
///   set OBJECT COMPONENT.MEMBER VALUE  a public field or property
///   get OBJECT COMPONENT.MEMBER        prints its value
///   wait SECONDS                       runs that much simulated time
/// Names with spaces go in double quotes; # starts a comment. An error is printed and the host goes on.
/// </summary>
public static class Commands
{
    public static void Execute(string line)
    {
        try
        {
            Run(Split(line));
        }
        catch (Exception e)
        {
            // Invoke wraps whatever the called script throws in a TargetInvocationException;
            // unwrapping prints the script's own message rather than the wrapper's.
            while (e is TargetInvocationException && e.InnerException != null)
                e = e.InnerException;
            Console.WriteLine("error: " + e.Message);
        }
    }

    static List<string> Split(string line)
    {
        List<string> words = new List<string>();
        StringBuilder word = null;
        bool quoted = false;
        // The appended space acts as a final separator, so the last word is flushed inside the
        // loop without a separate check afterwards.
        foreach (char c in line + " ")
        {
            if (c == '"')
            {
                quoted = !quoted;
                // Creating the builder on a quote lets "" yield an empty word, and a quote inside
                // a word joins it: ab"c d" gives the single word abc d.
                word = word ?? new StringBuilder();
            }
            else if (quoted || !char.IsWhiteSpace(c) && c != '#')
                (word = word ?? new StringBuilder()).Append(c);
            else
            {
                // A null builder means no word is in progress, so runs of spaces add no empty
                // words.
                if (word != null)
                    words.Add(word.ToString());
                word = null;
                // Outside quotes, # ends the line; inside quotes it was appended above as ordinary
                // text.
                if (c == '#')
                    break;
            }
        }
        return words;
    }

    static void Run(List<string> words)
    {
        if (words.Count == 0)
            return;
        // Each verb checks its word count here; a known verb with the wrong count falls through to
        // the unknown command error.
        if (words[0] == "wait" && words.Count == 2)
            Simulation.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words[0] == "call" && words.Count >= 3)
            Call(OfficeScene.Find(words[1]), words[2], words.Skip(3).ToList());
        else if ((words[0] == "set" && words.Count == 4) || (words[0] == "get" && words.Count == 3))
        {
            GameObject target = OfficeScene.Find(words[1]);
            string[] names = words[2].Split('.');
            // The GameObject itself is put first among the candidates, so members such as
            // GameObject.activeSelf are reachable. Components match by their short type name, and
            // the first match wins.
            object component = target.GetComponents(typeof(Component)).Prepend<object>(target).FirstOrDefault(c => c.GetType().Name == names[0]);
            if (component == null || names.Length != 2)
                throw new ArgumentException(words[1] + " has no " + words[2]);
            FieldInfo field = component.GetType().GetField(names[1]);
            PropertyInfo property = component.GetType().GetProperty(names[1]);
            if (field == null && property == null)
                throw new ArgumentException(words[1] + " has no " + words[2]);
            Type type = field != null ? field.FieldType : property.PropertyType;
            if (words[0] == "get")
                Console.WriteLine(Show(field != null ? field.GetValue(component) : property.GetValue(component)));
            else if (field != null)
                field.SetValue(component, Convert(words[3], type));
            else
                property.SetValue(component, Convert(words[3], type));
        }
        else
            throw new ArgumentException("unknown command: " + string.Join(" ", words));
    }

    /// <summary>Calls the first method of that name whose parameters take the words, trying non-text parameters first.</summary>
    static void Call(GameObject target, string name, List<string> args)
    {
        // Methods come from every component on the object, keeping only those with that name and
        // exactly as many parameters as words. The stable sort by count of string parameters tries
        // typed overloads first: with Foo(int) and Foo(string), the word 3 calls Foo(int) and abc
        // falls through to Foo(string).
        var candidates = target.GetComponents(typeof(Component))
            .SelectMany(c => c.GetType().GetMethods().Where(m => m.Name == name && m.GetParameters().Length == args.Count).Select(m => new { c, m }))
            .OrderBy(x => x.m.GetParameters().Count(p => p.ParameterType == typeof(string)));
        foreach (var candidate in candidates)
        {
            object[] values;
            try
            {
                values = candidate.m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
            }
            catch (FormatException)
            {
                // Only a FormatException moves on to the next candidate; an ArgumentException from
                // an unknown object name in a GameObject parameter ends the command.
                continue;
            }
            object result = candidate.m.Invoke(candidate.c, values);
            // A method returning IEnumerator is started as a coroutine on its own component
            // instead of having its result printed.
            if (result is IEnumerator && candidate.c is MonoBehaviour)
                ((MonoBehaviour) candidate.c).StartCoroutine((IEnumerator) result);
            else if (candidate.m.ReturnType != typeof(void))
                Console.WriteLine(Show(result));
            return;
        }
        throw new ArgumentException(target.name + " has no method " + name + " taking " + args.Count + " arguments like these");
    }

    static object Convert(string word, Type type)
    {
        // Object words are names or slash paths resolved by OfficeScene.Find.
        if (type == typeof(GameObject))
            return OfficeScene.Find(word);
        if (type == typeof(UnityScript.Lang.Array))
        {
            UnityScript.Lang.Array array = new UnityScript.Lang.Array();
            // Empty pieces are skipped, so an empty word gives an empty array and a,,b gives two
            // objects.
            foreach (string name in word.Split(',').Where(n => n != string.Empty))
                array.Add(OfficeScene.Find(name));
            return array;
        }
        if (type == typeof(Vector3) || type == typeof(Vector2))
        {
            // Two zeros are appended so missing components default to 0: 5 gives (5,0,0) and 1,2
            // gives (1,2,0). Pieces past the third are ignored, and a Vector2 drops z.
            float[] xyz = word.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).Concat(new[] { 0f, 0f }).ToArray();
            Vector3 vector = new Vector3(xyz[0], xyz[1], xyz[2]);
            return type == typeof(Vector3) ? (object) vector : (Vector2) vector;
        }
        try
        {
            return System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
        }
        catch (Exception e) when (e is InvalidCastException || e is OverflowException)
        {
            // Recasting these as FormatException lets Call skip to the next overload, just as it
            // does for a malformed number.
            throw new FormatException(e.Message);
        }
    }

    static string Show(object value)
    {
        if (value == null)
            return "null";
        // Hashtable order is unspecified, so the pairs are sorted as strings to give the same
        // output each time.
        if (value is Hashtable)
            return string.Join(", ", ((Hashtable) value).Cast<DictionaryEntry>().Select(e => e.Key + "=" + Show(e.Value)).OrderBy(s => s));
        // Strings are excluded because they would otherwise print as their separate characters.
        if (value is IEnumerable && !(value is string))
            return string.Join(", ", ((IEnumerable) value).Cast<object>().Select(Show));
        // Invariant culture keeps a dot as the decimal point whatever the machine's locale,
        // matching how Convert parses numbers.
        if (value is float)
            return ((float) value).ToString(CultureInfo.InvariantCulture);
        return value.ToString();
    }
}
