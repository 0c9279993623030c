using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// The game's state, on the object "GameState": the staff (index 0 is the player at desk 0), the
/// cash, the products' popularity and which products are being sold or advertised, and the objects
/// that the employees use.
/// </summary>
[Serializable]
public class GameState : MonoBehaviour
{
    public GameObject pOffice;
    public GameObject pTabsMenu;
    public GameObject pEnterName;
    public GameObject pOpportunity;
    public GameObject pEmployeeCard;
    public GameObject pMessageBox;
    public GameObject pDialogue;
    public GameObject pGoalReached;
    public GameObject pEndOfMonth;
    public GameObject pHUDSalaries;
    public GameObject[] pEmployeeTypes;
    public UnityScript.Lang.Array pEmployees = new UnityScript.Lang.Array();
    public UnityScript.Lang.Array pMotivatedEmployees = new UnityScript.Lang.Array();
    public int pLevel = 1;
    public string pStatus = "playing";
    public int pCash;
    public Hashtable pProductPopularity = new Hashtable();
    public Hashtable pProductsSelling = new Hashtable();
    public Hashtable pProductsAdvertising = new Hashtable();
    public static GameObject pActiveEmployee;
    public static int pActiveEmployeeID;

    public virtual void Start()
    {
        UpdateSalaries();
    }

    public virtual GameObject GetEmployee(int id)
    {
        for (int i = 0; i < pEmployees.length; i++)
            if (((Employee) ((GameObject) pEmployees[i]).GetComponent(typeof(Employee))).pID == id)
                return (GameObject) pEmployees[i];
        throw new ArgumentException("no employee " + id);
    }

    /// <summary>Makes the employee the active one and shows it on the panel card.</summary>
    public virtual void SelectEmployee(int id)
    {
        pActiveEmployee = GetEmployee(id);
        pActiveEmployeeID = id;
        ((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).ChangeCharacter();
    }

    public virtual void ActionMotivate(int id)
    {
        ((Employee) pActiveEmployee.GetComponent(typeof(Employee))).StartMotivate(GetEmployee(id));
        ((EmployeeCard) pEmployeeCard.GetComponent(typeof(EmployeeCard))).UpdateCard();
    }

    /// <summary>Whoever motivates this employee stops.</summary>
    public virtual void RemoveMotivate(int id)
    {
        for (int i = 0; i < pEmployees.length; i++)
        {
            Employee compEmployee = ((Employee) ((GameObject) pEmployees[i]).GetComponent(typeof(Employee)));
            if (compEmployee.IsMotivating() == id)
                compEmployee.CancelTask();
        }
    }

    public virtual void StopSelling(string productID)
    {
        pProductsSelling.Remove(productID);
    }

    public virtual void StopAdvertising(string productID)
    {
        pProductsAdvertising.Remove(productID);
    }

    public virtual float GetPopularity(string productID)
    {
        if (!pProductPopularity.ContainsKey(productID))
            pProductPopularity[productID] = UnityBuiltins.parseFloat(JFunc.GetData("products", productID, "popularity"));
        return (float) pProductPopularity[productID];
    }

    public virtual float GetSellLow(string productID, GameObject employee)
    {
        return GetSellPrice(productID, "low", employee);
    }

    public virtual float GetSellHigh(string productID, GameObject employee)
    {
        return GetSellPrice(productID, "high", employee);
    }

    /// <summary>
    /// The product's price times its popularity and the seller's skill (1 + sell / 100), times a sell
    /// boost. For example, 1000 at popularity 0.5 by a seller of 40 gives 700.
    /// </summary>
    float GetSellPrice(string productID, string field, GameObject employee)
    {
        Employee compEmployee = ((Employee) employee.GetComponent(typeof(Employee)));
        float price = UnityBuiltins.parseFloat(JFunc.GetData("products", productID, field)) * GetPopularity(productID) * (1 + compEmployee.pSell / 100f);
        if (compEmployee.pEffect == "allBoost" || compEmployee.pEffect == "sellBoost")
            price = price * UnityBuiltins.parseFloat(compEmployee.pEffectVar);
        return price;
    }

    public virtual void CompleteSell(int cash)
    {
        pCash += cash;
    }

    /// <summary>Popularity stays between 0 and 1.</summary>
    public virtual void AdjustProductPopularity(string productID, float change)
    {
        pProductPopularity[productID] = Math.Max(0f, Math.Min(1f, GetPopularity(productID) + change));
    }

    public virtual void CompleteAdvertise(string medium, string productID, float increase)
    {
        AdjustProductPopularity(productID, increase);
    }

    /// <summary>With a chance of research in 100, an opportunity of that research type; else "none".</summary>
    public virtual string GetOpportunity(string researchType, int research, bool flag)
    {
        if (UnityEngine.Random.value * 100 >= research)
            return "none";
        UnityScript.Lang.Array found = new UnityScript.Lang.Array();
        foreach (DictionaryEntry row in JFunc.GetTable("opportunities"))
            if ((string) ((Hashtable) row.Value)["type"] == researchType)
                found.Add(row.Key);
        if (found.length == 0)
            return "none";
        return (string) found[(int) (UnityEngine.Random.value * found.length) % found.length];
    }

    /// <summary>The monthly pay of the staff still in the office, on the salaries HUD.</summary>
    public virtual void UpdateSalaries()
    {
        int total = 0;
        for (int i = 0; i < pEmployees.length; i++)
            if (((GameObject) pEmployees[i]).activeSelf)
                total += ((Employee) ((GameObject) pEmployees[i]).GetComponent(typeof(Employee))).pSalary;
        ((UILabel) pHUDSalaries.GetComponent(typeof(UILabel))).text = "$" + total.ToString("#,#");
    }

    /// <summary>Shows the "dialogue" row in the dialogue box; closing it sends the function to the target.</summary>
    public virtual void ShowConversation(string key, string function, GameObject target)
    {
        Employee compEmployee = ((Employee) target.GetComponent(typeof(Employee)));
        DialogueBox dialogueBox = ((DialogueBox) pDialogue.GetComponent(typeof(DialogueBox)));
        dialogueBox.AddDialogue(new Hashtable {
            { "dialogue", JFunc.GetData("dialogue", key, "dialogue") }, { "result", JFunc.GetData("dialogue", key, "result") }, { "face", compEmployee.pType },
            { "name", compEmployee.pName }, { "targetObject", target }, { "targetFunction", function } });
        dialogueBox.Open();
    }

    /// <summary>Opens the name prompt for the employee's type and names the employee when it is done.</summary>
    public virtual IEnumerator GetEmployeeName(int id)
    {
        Employee compEmployee = ((Employee) GetEmployee(id).GetComponent(typeof(Employee)));
        EnterName compEnterName = ((EnterName) pEnterName.GetComponent(typeof(EnterName)));
        compEnterName.Open(compEmployee.pType);
        while (compEnterName.pIsBusy)
            yield return null;
        compEmployee.pName = compEnterName.pName;
        compEnterName.Close();
    }
}
