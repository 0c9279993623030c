/*
 * Builds the whole office scene in code and keeps a registry of its top-level objects by name,
 * which Find resolves names and paths against for the command host and for Hire. Build first
 * resets shared static state. It then creates objects with Make, fills each script's remaining
 * GameObject fields with Widgets, and wires the panels, employee templates and staff into
 * GameState. Order matters wherever a step looks up or keeps something an earlier step made. Hire
 * assembles each employee with its sprite, icon and effect children, while Clip and Zone supply
 * blank animation clips and tagged depth boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part of loading the office scene, done in code: the objects under the names that the
/// scripts look up, each GameObject field filled with a child that carries the widget it needs. Art
/// is blank: sprites and clips have names and frames and nothing to draw.
/// </summary>
public static class OfficeScene
{
    /// <summary>
    /// Only objects made without a parent are registered here; a later top-level object with the
    /// same name replaces the earlier entry.
    /// </summary>
    static Dictionary<string, GameObject> pObjects = new Dictionary<string, GameObject>();

    /// <summary>A top-level object by name, or a child by a path such as "Ann/Exclamation"; inactive ones too.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        if (!pObjects.ContainsKey(names[0]))
            throw new ArgumentException("no object " + path);
        GameObject found = pObjects[names[0]];
        foreach (string name in names.Skip(1))
        {
            // Iterating a Transform yields its direct children, inactive ones included, so hidden
            // panels and their parts can still be found. Each path step goes one level down, and
            // the first child with that name wins.
            found = found.transform.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name == name);
            if (found == null)
                throw new ArgumentException("no object " + path);
        }
        return found;
    }

    public static void Build()
    {
        // Resetting the simulation, the registry and the scripts' static fields first lets Build
        // run again from the same starting values, since statics such as the active employee
        // outlive the objects.
        Simulation.Reset();
        pObjects.Clear();
        JVars.pActiveWindow = 1;
        GameState.pActiveEmployee = null;
        GameState.pActiveEmployeeID = 0;
        YTBVars.pNoticeStudy = 0;
        YTBVars.pNoticeAngry = 0;
        Make("Sounds", null, typeof(AudioSource));
        Make("Tutorial", null, typeof(Tutorial));
        // Office carries both the Office script and the walk map. The five desk directions cover
        // desks 0 to 4, which are the desks given to the staff below.
        GameObject office = Make("Office", null, typeof(Office), typeof(JMap));
        ((Office) office.GetComponent(typeof(Office))).pDeskDirection = new[] { "R", "L", "R", "L", "R" };

        GameObject greyPanel = Make("Grey Panel", null, typeof(UISprite));
        greyPanel.SetActive(false);
        GameObject card = Make("Employee Card", null, typeof(EmployeeCard));
        ((EmployeeCard) card.GetComponent(typeof(EmployeeCard))).pType = "panel";
        card.transform.localPosition = new Vector3(-250.5f, 0, 0);
        // Tabs is assigned to the card's pTabs before Widgets(card) runs. Widgets only fills
        // fields that are still null, so running it first would give the card a blank Tabs child.
        GameObject tabs = Make("Tabs", null, typeof(TabMenu));
        tabs.SetActive(false);
        ((EmployeeCard) card.GetComponent(typeof(EmployeeCard))).pTabs = tabs;
        Widgets(card);
        foreach (string type in new[] { "motivate", "fire" })
        {
            // Motivate Card and Fire Card are named by capitalizing the type word. Widgets returns
            // its holder, so an object can be made, filled and used in one expression.
            GameObject small = Widgets(Make(char.ToUpper(type[0]) + type.Substring(1) + " Card", null, typeof(EmployeeCard), typeof(BoxCollider)));
            ((EmployeeCard) small.GetComponent(typeof(EmployeeCard))).pType = type;
        }
        GameObject menu = Make("Employees Menu", null, typeof(EmployeesMenu));
        EmployeesMenu compMenu = (EmployeesMenu) menu.GetComponent(typeof(EmployeesMenu));
        compMenu.pGreyPanel = greyPanel;
        // The count comes from pEmployeeCards, which must already be an array. Each card is a
        // child of the menu, so it is found by paths such as Employees Menu/Card 1.
        for (int i = 0; i < compMenu.pEmployeeCards.Length; i++)
        {
            compMenu.pEmployeeCards[i] = Widgets(Make("Card " + (i + 1), menu, typeof(EmployeeCard), typeof(BoxCollider)));
            ((EmployeeCard) compMenu.pEmployeeCards[i].GetComponent(typeof(EmployeeCard))).pType = "menu";
        }
        menu.SetActive(false);

        GameObject enterName = Make("Enter Name", null, typeof(EnterName));
        EnterName compEnterName = (EnterName) enterName.GetComponent(typeof(EnterName));
        compEnterName.pGreyPanel = greyPanel;
        // The employee panel is set before Widgets(enterName) so that field is kept. Widgets must
        // also run before the next line, which links the Input child's label to the NameLabel
        // child that Widgets creates.
        compEnterName.pEmployeePanel = Widgets(Make("Employee Panel", enterName, typeof(EmployeeInfo)));
        Widgets(enterName);
        ((UIInput) compEnterName.pInput.GetComponent(typeof(UIInput))).label = (UILabel) compEnterName.pNameLabel.GetComponent(typeof(UILabel));
        enterName.SetActive(false);
        // Dialogue Box and Opportunity must exist before the first Hire, which looks both of them
        // up by name.
        GameObject dialogue = Hidden(Widgets(Make("Dialogue Box", null, typeof(DialogueBox))));
        GameObject opportunity = Hidden(Widgets(Make("Opportunity", null, typeof(Opportunity))));

        // GameState keeps references to the panels built above; Goal Reached and End Of Month get
        // no components at all.
        GameState state = (GameState) Make("GameState", null, typeof(GameState)).GetComponent(typeof(GameState));
        state.pOffice = office;
        state.pTabsMenu = tabs;
        state.pEnterName = enterName;
        state.pOpportunity = opportunity;
        state.pEmployeeCard = card;
        state.pMessageBox = Hidden(Widgets(Make("Message Box", null, typeof(MessageBox))));
        state.pDialogue = dialogue;
        state.pGoalReached = Hidden(Make("Goal Reached", null));
        state.pEndOfMonth = Hidden(Make("End Of Month", null));
        state.pHUDSalaries = Make("HUD Salaries", null, typeof(UILabel));
        state.pEmployeeTypes = new GameObject[10];
        // Only these six of the ten type slots get a hidden template and a status box. They are
        // exactly the types given to the staff in the Hire calls below, and the other slots stay
        // null.
        foreach (int type in new[] { 0, 1, 2, 4, 5, 9 })
        {
            state.pEmployeeTypes[type] = Hidden(Make("Type " + type, null, typeof(Employee)));
            ((Employee) state.pEmployeeTypes[type].GetComponent(typeof(Employee))).pType = type;
            Widgets(Make("Status Box " + type, null, typeof(StatusBox)));
        }

        // pEmployees holds the staff in id order 0 to 4, with index 0 being the boss at desk 0.
        // Dan is flagged as new before he is added.
        state.pEmployees.Add(Hire("Boss", 0, 0, 0, false));
        state.pEmployees.Add(Hire("Ann", 1, 1, 1, true));
        state.pEmployees.Add(Hire("Ben", 2, 4, 2, false));
        state.pEmployees.Add(Hire("Cleo", 3, 9, 3, true));
        GameObject newHire = Hire("Dan", 4, 2, 4, false);
        ((Employee) newHire.GetComponent(typeof(Employee))).pIsNew = true;
        state.pEmployees.Add(newHire);
        ((Employee) Hire("Mr. Grant", 0, 5, 0, true).GetComponent(typeof(Employee))).pIsBoss = true;

        Zone("Depth Zone Hall", new Vector3(0, -90, -40), new Vector3(400, 60, 0));
        Zone("Depth Zone Top", new Vector3(0, 10, -15), new Vector3(400, 60, 0));
        GameObject courier = Make("Courier", null, typeof(Walker), typeof(BoxCollider));
        courier.tag = "Walker";
        courier.transform.localPosition = new Vector3(0, -60, -40);
        ((BoxCollider) courier.GetComponent(typeof(BoxCollider))).size = new Vector3(20, 40, 0);
        ((Walker) courier.GetComponent(typeof(Walker))).pDepthChange = -40;
    }

    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        // Components are added in the order given. That order decides which MonoBehaviour Widgets
        // treats as the object's script, and the order in which Commands.Call tries the
        // components.
        GameObject made = new GameObject(name);
        if (parent == null)
            pObjects[name] = made;
        else
            made.transform.parent = parent.transform;
        foreach (Type component in components)
            made.AddComponent(component);
        return made;
    }

    static GameObject Hidden(GameObject hidden)
    {
        hidden.SetActive(false);
        return hidden;
    }

    /// <summary>Gives each empty GameObject field of the object's script a child with the widget that its name asks for.</summary>
    static GameObject Widgets(GameObject holder)
    {
        // The first MonoBehaviour added is taken as the script; colliders and other
        // non-MonoBehaviour components are passed over.
        MonoBehaviour script = holder.GetComponents(typeof(MonoBehaviour)).Cast<MonoBehaviour>().First();
        // Only public GameObject fields that are still null get filled, so any field set before
        // the call is kept.
        foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(script) == null))
        {
            // Dropping the first character of the field name gives the child's name. DialogueBox's
            // pDialogue, pResult and pName become children Dialogue, Result and Name, each with a
            // UILabel, and pFace becomes Face with a UISprite.
            string name = field.Name.Substring(1);
            Type widget = null;
            // EnergyBar is tested before the general Bar rule, which would otherwise give it a
            // UISlider.
            if (name == "EnergyBar")
                widget = typeof(UIFilledSprite);
            else if (name.EndsWith("Bar"))
                widget = typeof(UISlider);
            else if (name == "Face" || name == "EnergyIcon")
                widget = typeof(UISprite);
            else if (name == "Input")
                widget = typeof(UIInput);
            else if (name.Contains("Label") || new[] { "Name", "Salary", "TaskShort", "TaskLong", "Title", "Message", "Button1", "Dialogue", "Result", "Text", "Header" }.Contains(name))
                widget = typeof(UILabel);
            // A name that matches no rule gets a bare child with no widget.
            field.SetValue(script, widget == null ? Make(name, holder) : Make(name, holder, widget));
        }
        return holder;
    }

    static GameObject Hire(string name, int id, int type, int desk, bool hotween)
    {
        // Each employee is a top-level object under its own name, so Find("Ann") reaches it and
        // paths such as Ann/Exclamation reach its parts.
        GameObject employee = Make(name, null, typeof(Employee), typeof(JObject), typeof(BoxCollider));
        ((BoxCollider) employee.GetComponent(typeof(BoxCollider))).size = new Vector3(20, 40, 0);
        Employee compEmployee = (Employee) employee.GetComponent(typeof(Employee));
        compEmployee.pID = id;
        compEmployee.pType = type;
        compEmployee.pDesk = desk;
        compEmployee.pName = name;
        // Even ids give "m" and odd ids give "f": Boss, with id 0, is m, and Ann, with id 1, is f.
        compEmployee.pGender = id % 2 == 0 ? "m" : "f";
        compEmployee.pUseHotween = hotween;
        compEmployee.pSpeed = 80;
        // Skills come from the employees table row keyed by the type number as text, so every
        // hired type needs a row there or GetData throws.
        compEmployee.pResearch = UnityScript.Lang.UnityBuiltins.parseInt(JFunc.GetData("employees", type.ToString(), "research"));
        compEmployee.pSell = UnityScript.Lang.UnityBuiltins.parseInt(JFunc.GetData("employees", type.ToString(), "sell"));
        compEmployee.pAdvertise = UnityScript.Lang.UnityBuiltins.parseInt(JFunc.GetData("employees", type.ToString(), "advertise"));
        compEmployee.pMotivate = UnityScript.Lang.UnityBuiltins.parseInt(JFunc.GetData("employees", type.ToString(), "motivate"));
        compEmployee.SetSalary();
        compEmployee.pEnergy = 100;
        compEmployee.pEffect = "none";
        compEmployee.pTask = "none";
        compEmployee.pOpportunityEarned = "none";
        compEmployee.pIsClickable = true;
        compEmployee.pSitOffset = new Vector2(2, 4);
        compEmployee.pPhoneOffset = new Vector2(4, 4);
        compEmployee.pReadOffset = new Vector2(3, 2);
        compEmployee.pWorkOffset = new Vector2(0, 2);
        compEmployee.pIconSitOffset = new Vector2(0, 30);
        compEmployee.pIconWalkOffset = new Vector2(0, 36);
        compEmployee.pDialogueBox = OfficeScene.Find("Dialogue Box");
        compEmployee.pOpportunityBox = OfficeScene.Find("Opportunity");

        compEmployee.pEmployee = Make("Sprite", employee, typeof(tk2dAnimatedSprite));
        tk2dAnimatedSprite sprite = (tk2dAnimatedSprite) compEmployee.pEmployee.GetComponent(typeof(tk2dAnimatedSprite));
        sprite.size = new Vector3(24, 48, 0);
        sprite.clips = new[] {
            Clip("sit", 2, true, -1), Clip("read", 2, true, -1), Clip("phonePickup", 4, false, -1), Clip("phoneTalk", 4, true, 2),
            Clip("phoneHangUp", 3, false, -1), Clip("talkBack", 4, true, -1), Clip("walkFront", 4, true, -1), Clip("walkBack", 4, true, -1) };
        compEmployee.pIcon = Make("Icon", employee, typeof(tk2dSprite));
        ((tk2dSprite) compEmployee.pIcon.GetComponent(typeof(tk2dSprite))).spriteNames = new[] { "Face Icon 0", "Face Icon 1", "Face Icon 2", "Face Icon 3" };
        // The exclamation mark and the three particle children all start hidden.
        compEmployee.pExclamationPoint = Hidden(Make("Exclamation", employee, typeof(Exclamation)));
        compEmployee.pParticleSmiley = Hidden(Make("Smiley", employee, typeof(ParticleSystem)));
        compEmployee.pParticleEffect = Hidden(Make("Effect", employee, typeof(ParticleSystem)));
        compEmployee.pParticleLevelUp = Hidden(Make("Level Up", employee, typeof(ParticleSystem)));
        return employee;
    }

    /// <summary>A blank clip at 4 frames a second; eventFrame carries "phoneHandDown" (-1 for none).</summary>
    static tk2dSpriteAnimationClip Clip(string name, int frames, bool loop, int eventFrame)
    {
        tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip { name = name, fps = 4, loop = loop };
        // Only the frame whose index equals eventFrame carries the event. For phoneTalk, with 4
        // frames and eventFrame 2, the events are "", "", "phoneHandDown", "". An eventFrame of -1
        // matches no index.
        clip.frames = Enumerable.Range(0, frames).Select(i => new tk2dSpriteAnimationFrame { eventInfo = i == eventFrame ? "phoneHandDown" : "" }).ToArray();
        return clip;
    }

    static void Zone(string name, Vector3 position, Vector3 size)
    {
        // Depth zones carry only a box collider and the Depth Zone tag, placed at the given
        // position with the given size.
        GameObject zone = Make(name, null, typeof(BoxCollider));
        zone.tag = "Depth Zone";
        zone.transform.localPosition = position;
        ((BoxCollider) zone.GetComponent(typeof(BoxCollider))).size = size;
    }
}
