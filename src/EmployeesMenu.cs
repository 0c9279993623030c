/*
 * Modal menu that shows employees on six cards. Open stores the employee array and slot count,
 * fills the cards through SetMenu and slides the menu in. It then makes window 2 active on "Main
 * GUI Camera" and shows a grey panel next to the menu in depth, and Close restores the previous
 * window. A pStatus of "active" blocks a second Open until Close resets it.
 */
using System;
using System.Collections;

using Boo.Lang;

using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EmployeesMenu : MonoBehaviour
{
    GameState pCompGameState;
    int pPreviousWindow;
    string pStatus;
    public GameObject pGreyPanel;
    public GameObject[] pEmployeeCards;
    UnityScript.Lang.Array pEmployees;
    int pEmployeeSlots;
    public EmployeesMenu()
    {
        // Six card slots, filled in the inspector; SetMenu walks through each one.
        pEmployeeCards = new GameObject[6];
    }
    
    public virtual void  Start()
    {
    }
    
    public virtual void  Open(UnityScript.Lang.Array employees, int employeeSlots)
    {
        // Re-entry guard; pEmployees and pEmployeeSlots are only replaced when the menu is not
        // already open.
        if (pStatus == "active")
            return ;
        Sounds.Slide();
        pCompGameState = ((GameState) GameObject.Find("GameState").GetComponent(typeof(GameState)));
        pEmployees = employees;
        pEmployeeSlots = employeeSlots;
        SetMenu();
        Hashtable moveArgs = new Hash();
        moveArgs.Add("y", gameObject.transform.localPosition.y + 100);
        moveArgs.Add("time", 0.7f);
        moveArgs.Add("isLocal", true);
        iTween.MoveFrom(gameObject, moveArgs);
        pPreviousWindow = JVars.pActiveWindow;
        JFunc.ChangeActiveWindow(2, "Main GUI Camera");
        pGreyPanel.SetActive(true);
        // The grey panel is placed 1 unit past the menu along world z.
        float greyPanelZPos = gameObject.transform.position.z + 1;
        Vector3 greyPanelPosition = pGreyPanel.transform.position;
        greyPanelPosition.z = greyPanelZPos;
        pGreyPanel.transform.position = greyPanelPosition;
        pStatus = "active";
    }
    
    public virtual void  SetMenu()
    {
        JFunc.ActivateAll(gameObject);
        // Card i-1 shows array element i, so element 0 never gets a card. Example with 3 array
        // entries and 4 slots: cards 0 and 1 show elements 1 and 2, card 2 is empty because 3 < 4,
        // and cards 3 to 5 are locked.
        for (int i = 1; i <= pEmployeeCards.Length; i++)
        {
            if (i < pEmployees.length)
            {
                EmployeeCard compCard = ((EmployeeCard) pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard)));
                object employee = pEmployees[i];
                if (!(employee is GameObject))
                    employee = Boo.Lang.Runtime.RuntimeServices.Coerce(employee, typeof(GameObject));
                compCard.SetEmployee((GameObject) employee);
                compCard.MakeMenuCard();
            }
            else
            {
                if (i < pEmployeeSlots)
                    ((EmployeeCard) pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).SetEmptyEmployee();
                else
                    ((EmployeeCard) pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).SetLockedEmployee();
                ((EmployeeCard) pEmployeeCards[i - 1].GetComponent(typeof(EmployeeCard))).MakeMenuCard();
            }
        }
    }
    
    public virtual void  Close()
    {
        pStatus = "none";
        gameObject.SetActive(false);
        JFunc.ChangeActiveWindow(pPreviousWindow, "Main GUI Camera");
        pGreyPanel.SetActive(false);
    }
    
    public virtual void  CloseClick()
    {
        if (!YTBVars.pTutorial.Click("employeesClose"))
            return ;
        Sounds.Click();
        Close();
    }
    
    public virtual void Main()
    {
    }
}
