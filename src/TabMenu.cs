using System;
using UnityEngine;

/// <summary>
/// The task tabs of the panel card. Each tab hands its task to the active employee; selling and
/// advertising mark the product as in work until GameState's StopSelling or StopAdvertising. The
/// panel card then shows the new task.
/// </summary>
[Serializable]
public class TabMenu : MonoBehaviour
{
    public virtual void Open()
    {
        JFunc.ActivateAll(gameObject);
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }

    public virtual void Study(string studyType)
    {
        GetActiveEmployee().Study(studyType);
        UpdateCard();
    }

    public virtual void Research(string researchType)
    {
        GetActiveEmployee().Research(researchType);
        UpdateCard();
    }

    public virtual void Sell(string productID)
    {
        GetGameState().pProductsSelling[productID] = true;
        GetActiveEmployee().Sell(productID);
        UpdateCard();
    }

    /// <summary>The medium is its number (0 newspaper to 5 television) or its name.</summary>
    public virtual void Advertise(string medium, string productID)
    {
        Employee compEmployee = GetActiveEmployee();
        compEmployee.pProductIncrease = productID;
        GetGameState().pProductsAdvertising[productID] = true;
        int mediumNum = 0;
        if (int.TryParse(medium, out mediumNum))
            compEmployee.Advertise(mediumNum);
        else
            compEmployee.Advertise(medium);
        UpdateCard();
    }

    Employee GetActiveEmployee()
    {
        return ((Employee) GameState.pActiveEmployee.GetComponent(typeof(Employee)));
    }

    void UpdateCard()
    {
        ((EmployeeCard) GetGameState().pEmployeeCard.GetComponent(typeof(EmployeeCard))).UpdateCard();
    }

    GameState GetGameState()
    {
        return ((GameState) GameObject.Find("GameState").GetComponent(typeof(GameState)));
    }
}
