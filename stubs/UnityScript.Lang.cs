// Stand-in for UnityScript.Lang, the library of compiled UnityScript code: its dynamic Array, the
// parseInt/parseFloat built-ins and the runtime's late-bound calls.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityScript.Lang
{
    public class Array : CollectionBase
    {
        public int length
        {
            get { return Count; }
        }

        public object this[int index]
        {
            get { return InnerList[index]; }
            set { InnerList[index] = value; }
        }

        public void Add(object value)
        {
            InnerList.Add(value);
        }

        /// <summary>Removes and returns the first element.</summary>
        public object Shift()
        {
            object first = InnerList[0];
            InnerList.RemoveAt(0);
            return first;
        }
    }

    public static class UnityBuiltins
    {
        /// <summary>Truncates toward zero, so "7.9" gives 7.</summary>
        public static int parseInt(string value)
        {
            return (int) double.Parse(value, CultureInfo.InvariantCulture);
        }

        public static int parseInt(float value)
        {
            return (int) value;
        }

        public static float parseFloat(string value)
        {
            return float.Parse(value, CultureInfo.InvariantCulture);
        }
    }

    public static class UnityRuntimeServices
    {
        /// <summary>Calls the overload whose parameters take the arguments' runtime types.</summary>
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length
                && m.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i])).All(fits => fits));
            if (method == null)
                throw new MissingMethodException(target + " has no " + name + " for these arguments");
            return method.Invoke(target, args);
        }
    }
}
