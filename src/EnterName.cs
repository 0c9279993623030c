/*
 * Modal dialog for naming a new employee. Open shows the type's small info panel, fills the input
 * with the type's default name from JFunc data, switches the active window and sets pIsBusy. Done
 * puts either the typed label text or that default into pName and clears pIsBusy and pActive.
 * Close is a separate step that restores the saved window. While the input is active, Update keeps
 * it selected and moves the caret after the text every frame.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EnterName : MonoBehaviour
{
    public GameObject pGreyPanel;
    public int pEmployeeType;
    public GameObject pNameLabel;
    public GameObject pInput;
    public GameObject pEmployeePanel;
    public GameObject pHeader;
    public GameObject pDoneButton;
    UIInput pCompInput;
    int pPreviousWindow;
    GameState pCompGameState;
    string pDefaultName;
    public string pName;
    public bool pIsBusy;
    public GameObject pCaret;
    public bool pIsPlayerBoss;
    public bool pActive;
    public virtual void  Open(int employeeType)
    {
        pActive = true;
        pEmployeeType = employeeType;
        // The info panel is optional; with no panel assigned, only the name input is set up.
        if (pEmployeePanel != null)
            ((EmployeeInfo) pEmployeePanel.GetComponent(typeof(EmployeeInfo))).ShowInfo(pEmployeeType, "S");
        // pCompInput is cached here and Update relies on it, so Open must run before the input
        // becomes active.
        pCompInput = ((UIInput) pInput.GetComponent(typeof(UIInput)));
        ((UILabel) pNameLabel.GetComponent(typeof(UILabel))).text = string.Empty;
        JFunc.ActivateAll(gameObject);
        Hashtable moveArgs = new Hash();
        moveArgs.Add("y", gameObject.transform.localPosition.y + 100);
        moveArgs.Add("time", 0.7f);
        moveArgs.Add("isLocal", true);
        iTween.MoveFrom(gameObject, moveArgs);
        pPreviousWindow = JVars.pActiveWindow;
        JFunc.ChangeActiveWindow(2, "Main GUI Camera");
        pGreyPanel.SetActive(true);
        float greyPanelZPos = gameObject.transform.position.z + 1;
        Vector3 greyPanelPosition = pGreyPanel.transform.position;
        greyPanelPosition.z = greyPanelZPos;
        pGreyPanel.transform.position = greyPanelPosition;
        pIsBusy = true;
        // The default name becomes the input's starting text, and Done falls back to it when the
        // label is empty.
        pDefaultName = JFunc.GetData("employees", employeeType.ToString(), "name");
        pCompInput.text = pDefaultName;
        Sounds.Slide();
    }
    
    public virtual void  SetGameState(GameObject gameState)
    {
        pCompGameState = ((GameState) gameState.GetComponent(typeof(GameState)));
    }
    
    public virtual void  Done()
    {
        Sounds.Click();
        string finalName = null;
        if (((UILabel) pNameLabel.GetComponent(typeof(UILabel))).text != string.Empty)
            finalName = ((UILabel) pNameLabel.GetComponent(typeof(UILabel))).text;
        else
            finalName = pDefaultName;
        pName = finalName;
        pIsBusy = false;
        // Done reports to the tutorial but does not hide the dialog; hiding is left to Close.
        YTBVars.pTutorial.Click("enterName");
        pActive = false;
    }
    
    public virtual void  Close()
    {
        print("enter name close");
        // Close returns to the window that Open saved.
        JFunc.ChangeActiveWindow(pPreviousWindow, "Main GUI Camera");
        pGreyPanel.SetActive(false);
        gameObject.SetActive(false);
    }
    
    public virtual void  MoveCaret()
    {
        // Caret x is 5 plus half of relativeSize.x times (scale.x - 8), offset by the input's x.
        // For example, relativeSize.x 4 and scale.x 20 give 5 + 24 = 29 units past the input.
        float caretXPos = 5 + ((UILabel) pNameLabel.GetComponent(typeof(UILabel))).relativeSize.x * (pNameLabel.transform.localScale.x - 8) / 2 + pInput.transform.localPosition.x;
        Vector3 caretPosition = pCaret.transform.localPosition;
        caretPosition.x = caretXPos;
        pCaret.transform.localPosition = caretPosition;
    }
    
    public virtual void  Update()
    {
        if (pInput.activeSelf)
            pCompInput.selected = true;
        MoveCaret();
    }
    
    public virtual void Main()
    {
    }
}
