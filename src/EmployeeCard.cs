/*
 * Drives one employee card in the UI. It copies an Employee's name, salary, effect, task text,
 * four stat values, energy and task progress into NGUI widgets, and it can also show the card as
 * empty or locked. Cards with pType "panel" read GameState.pActiveEmployee and slide in and out.
 * Other cards read the employee bound by SetEmployee, and "motivate" or "fire" cards use the small
 * face sprite and leave the long task label alone. ChangeCharacter sets the face and then calls
 * UpdateCard, which ends with UpdateEnergy and UpdateProgress, while CloseButton and
 * AssignTaskClick stop early when YTBVars.pTutorial.Click returns false.
 */
using System;
using System.Collections;

using Boo.Lang;

using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EmployeeCard : MonoBehaviour
{
    /// <summary>
    /// Card variant. "panel" binds to the active employee and slides, "motivate" and "fire" use
    /// small faces, and any other value is a large card bound through SetEmployee.
    /// </summary>
    public string pType;
    public GameObject pFace;
    public int pCurrentCharacter;
    public GameObject pTabs;
    public GameObject pButtonAssignTask;
    public GameObject pButtonCancelTask;
    public GameObject pButtonTaskComplete;
    public GameObject pButtonClose;
    public GameObject pPanelBackground;
    public GameObject pLabelResearchNum;
    public GameObject pLabelSellNum;
    public GameObject pLabelAdvertiseNum;
    public GameObject pLabelMotivateNum;
    public GameObject pEffectStar;
    public GameObject pEffectLabel;
    public GameObject pResearchBar;
    public GameObject pSellBar;
    public GameObject pAdvertiseBar;
    public GameObject pMotivateBar;
    public GameObject pStatusBar;
    public GameObject pEnergyBar;
    public GameObject pEnergyIcon;
    public GameObject pEnergyFront;
    public GameObject pEnergyBack;
    public GameObject pName;
    public GameObject pSalary;
    public GameObject pTaskShort;
    public GameObject pTaskLong;
    /// <summary>
    /// Employee bound by SetEmployee. Non-panel cards read it in ChangeCharacter and UpdateCard,
    /// and every card reads it in Motivate, so it must be set before those run.
    /// </summary>
    GameObject pEmployee;
    public GameObject pGrey;
    public GameObject pLock;
    /// <summary>
    /// Holds "open" or "closed". Open and Close set it, and ChangeCharacter reads it to decide
    /// whether to slide the card in.
    /// </summary>
    string pStatus;
    GameState pCompGameState;
    public virtual void  Start()
    {
        // Looks up the GameState object by name once. Motivate depends on this cached reference,
        // so Start must have run before Motivate is called.
        pCompGameState = ((GameState) GameObject.Find("GameState").GetComponent(typeof(GameState)));
        pStatus = "closed";
    }
    
    public virtual void  Open()
    {
        // Only the "panel" card slides; for every other type Open returns at once and pStatus
        // stays unchanged.
        if (pType != "panel")
            return ;
        Sounds.EmployeeCard();
        Hashtable moveArgs = new Hash();
        // Slides to x 0.5 over 0.7 seconds; Close uses the same duration toward x -250.5.
        moveArgs.Add("x", 0.5f);
        moveArgs.Add("time", 0.7f);
        iTween.MoveTo(gameObject, moveArgs);
        pStatus = "open";
    }
    
    public virtual void  Close()
    {
        // Unlike Open, Close does not check pType, and it also closes the TabMenu on pTabs.
        Hashtable moveArgs = new Hash();
        moveArgs.Add("x", -250.5f);
        moveArgs.Add("time", 0.7f);
        iTween.MoveTo(gameObject, moveArgs);
        ((TabMenu) pTabs.GetComponent(typeof(TabMenu))).Close();
        pStatus = "closed";
    }
    
    public virtual void  CloseButton()
    {
        // The tutorial sees the click first; when Click returns false, the card stays open and no
        // sounds play.
        if (!YTBVars.pTutorial.Click("employeeClose"))
            return ;
        Close();
        Sounds.Close();
        Sounds.Slide();
    }
    
    public virtual void  Update()
    {
    }
    
    public virtual void  ChangeCharacter()
    {
        // Panel cards clear the lock and grey overlays here because they are rebound to the
        // current active employee.
        Employee compEmployee = null;
        if (pType == "panel")
        {
            compEmployee = ((Employee) GameState.pActiveEmployee.GetComponent(typeof(Employee)));
            pLock.SetActive(false);
            pGrey.SetActive(false);
        }
        else
            compEmployee = ((Employee) pEmployee.GetComponent(typeof(Employee)));
        string faceStr = null;
        // The face sprite name is the employee type's entry in YTBVars.pFaceStrings plus " S" for
        // motivate and fire cards, or " L" otherwise, so an entry X becomes "X S" or "X L".
        if (pType == "motivate" || pType == "fire")
            faceStr = YTBVars.pFaceStrings[compEmployee.pType] + " S";
        else
            faceStr = YTBVars.pFaceStrings[compEmployee.pType] + " L";
        ((UISprite) pFace.GetComponent(typeof(UISprite))).spriteName = faceStr;
        ((UISprite) pFace.GetComponent(typeof(UISprite))).MakePixelPerfect();
        // Z is written after MakePixelPerfect resizes the sprite, so the face's final local z is
        // always -1.
        int faceDepth = - 1;
        Vector3 facePosition = pFace.transform.localPosition;
        facePosition.z = faceDepth;
        pFace.transform.localPosition = facePosition;
        // UpdateCard fills in the rest. Open then runs only if the card is closed, and Open itself
        // acts only for panel cards.
        UpdateCard();
        if (pStatus == "closed")
            Open();
    }
    
    public virtual void  UpdateProgress(float progressValue)
    {
        ((UISlider) pStatusBar.GetComponent(typeof(UISlider))).sliderValue = progressValue;
    }
    
    /// <summary>
    /// Expects a value from 0 to 1. Above 0.66 uses the base meter with Face Icon 0, above 0.33
    /// uses yellow with Face Icon 1, and anything lower uses red with Face Icon 3. Boundary values
    /// fall into the lower band, so 0.66 is yellow and 0.33 is red; UpdateCard passes a pEnergy of
    /// 50 as 0.5, which gives yellow.
    /// </summary>
    public virtual void  UpdateEnergy(float energyValue)
    {
        ((UIFilledSprite) pEnergyBar.GetComponent(typeof(UIFilledSprite))).fillAmount = energyValue;
        UISprite iconSprite = ((UISprite) pEnergyIcon.GetComponent(typeof(UISprite)));
        UIFilledSprite sprite = ((UIFilledSprite) pEnergyBar.GetComponent(typeof(UIFilledSprite)));
        if (energyValue > 0.66f)
        {
            iconSprite.spriteName = "Face Icon 0";
            sprite.spriteName = "Emotion Meter";
        }
        else if (energyValue > 0.33f)
        {
            iconSprite.spriteName = "Face Icon 1";
            sprite.spriteName = "Emotion Meter Yellow";
        }
        else
        {
            iconSprite.spriteName = "Face Icon 3";
            sprite.spriteName = "Emotion Meter Red";
        }
    }
    
    /// <summary>
    /// Resets the bar value to 0 but leaves pStatusBar active.
    /// </summary>
    public virtual void  HideProgress()
    {
        ((UISlider) pStatusBar.GetComponent(typeof(UISlider))).sliderValue = 0;
    }
    
    /// <summary>
    /// Only reactivates the bar; its value is whatever UpdateProgress or HideProgress last set.
    /// </summary>
    public virtual void  ShowProgress()
    {
        pStatusBar.SetActive(true);
    }
    
    /// <summary>
    /// Refreshes every widget from the bound employee, and a panel card with no active employee
    /// returns before touching anything. The salary uses the "#,#" format, so 4500 is shown as
    /// "$4,500/mo.".
    /// </summary>
    public virtual void  UpdateCard()
    {
        Employee compEmployee = null;
        if (pType == "panel")
        {
            if (GameState.pActiveEmployee == null)
                return ;
            compEmployee = ((Employee) GameState.pActiveEmployee.GetComponent(typeof(Employee)));
        }
        else
            compEmployee = ((Employee) pEmployee.GetComponent(typeof(Employee)));
        // Panel buttons: an assigned "introduce" task or a finished task shows only Task Complete,
        // any other assigned task shows only Cancel, and an idle employee with an unfinished task
        // shows only Assign.
        if (pType == "panel")
            if (compEmployee.pTaskAssigned && compEmployee.pTask == "introduce")
            {
                pButtonCancelTask.SetActive(false);
                pButtonAssignTask.SetActive(false);
                pButtonTaskComplete.SetActive(true);
            }
            else if (compEmployee.pTaskAssigned)
            {
                pButtonCancelTask.SetActive(true);
                pButtonAssignTask.SetActive(false);
                pButtonTaskComplete.SetActive(false);
            }
            else if (!compEmployee.pTaskComplete)
            {
                pButtonCancelTask.SetActive(false);
                pButtonAssignTask.SetActive(true);
                pButtonTaskComplete.SetActive(false);
            }
            else
            {
                pButtonCancelTask.SetActive(false);
                pButtonAssignTask.SetActive(false);
                pButtonTaskComplete.SetActive(true);
            }
        ((UILabel) pName.GetComponent(typeof(UILabel))).text = compEmployee.pName;
        ((UILabel) pSalary.GetComponent(typeof(UILabel))).text = "$" + compEmployee.pSalary.ToString("#,#") + "/mo.";
        // The star and label appear only when the effect is something other than "none", empty or
        // "moraleLeave", and only on cards that have a star. pEffectLabel is used under the same
        // null check.
        if (compEmployee.pEffect != "none" && compEmployee.pEffect != string.Empty && pEffectStar != null && compEmployee.pEffect != "moraleLeave")
        {
            string effectStr = null;
            pEffectStar.SetActive(true);
            pEffectLabel.SetActive(true);
            // Boost effects read as the multiplier plus a localized stat name; for example,
            // pEffectVar 2 with "sellBoost" gives "2X " followed by the "sell" string. Every
            // "Increase" effect shows the localized "away" string instead.
            switch (compEmployee.pEffect)
            {
            case "sellBoost":
                    effectStr = compEmployee.pEffectVar.ToString() + "X " + JFunc.GetString("sell");
                    break;
            case "advertiseBoost":
                    effectStr = compEmployee.pEffectVar.ToString() + "X " + JFunc.GetString("advertise");
                    break;
            case "motivationBoost":
                    effectStr = compEmployee.pEffectVar.ToString() + "X " + JFunc.GetString("motivate");
                    break;
            case "studyBoost":
                    effectStr = compEmployee.pEffectVar.ToString() + "X " + JFunc.GetString("study");
                    break;
            case "speedBoost":
                    effectStr = compEmployee.pEffectVar.ToString() + "X " + JFunc.GetString("speed");
                    break;
            case "allBoost":
                    effectStr = compEmployee.pEffectVar.ToString() + "X " + JFunc.GetString("all");
                    break;
            case "sellIncrease":
                    effectStr = JFunc.GetString("away");
                    break;
            case "advertiseIncrease":
                    effectStr = JFunc.GetString("away");
                    break;
            case "motivationIncrease":
                    effectStr = JFunc.GetString("away");
                    break;
            case "researchIncrease":
                    effectStr = JFunc.GetString("away");
                    break;
            case "allIncrease":
                    effectStr = JFunc.GetString("away");
                    break;
            }
            ((UILabel) pEffectLabel.GetComponent(typeof(UILabel))).text = effectStr;
        }
        else if (pEffectStar != null)
        {
            pEffectStar.SetActive(false);
            pEffectLabel.SetActive(false);
        }
        // Task text appears while the employee is working, or when the task is "motivate" even if
        // not working. Otherwise the short label shows the localized "idle" string and the long
        // one is cleared.
        if (compEmployee.pStatus == "working" || compEmployee.pTask == "motivate")
        {
            ((UILabel) pTaskShort.GetComponent(typeof(UILabel))).text = compEmployee.GetTaskStringShort();
            // Motivate and fire cards never write pTaskLong, here or in the small-face branch of
            // SetEmptyEmployee.
            if (pType != "motivate" && pType != "fire")
                ((UILabel) pTaskLong.GetComponent(typeof(UILabel))).text = compEmployee.GetTaskStringLong();
        }
        else
        {
            ((UILabel) pTaskShort.GetComponent(typeof(UILabel))).text = JFunc.GetString("idle");
            if (pType != "motivate" && pType != "fire")
                ((UILabel) pTaskLong.GetComponent(typeof(UILabel))).text = string.Empty;
        }
        ((UISlider) pResearchBar.GetComponent(typeof(UISlider))).sliderValue = compEmployee.pResearch * 0.01f;
        ((UISlider) pSellBar.GetComponent(typeof(UISlider))).sliderValue = compEmployee.pSell * 0.01f;
        ((UISlider) pAdvertiseBar.GetComponent(typeof(UISlider))).sliderValue = compEmployee.pAdvertise * 0.01f;
        ((UISlider) pMotivateBar.GetComponent(typeof(UISlider))).sliderValue = compEmployee.pMotivate * 0.01f;
        // Bars take stats on a 0–100 scale scaled to 0–1, so pResearch 75 becomes 0.75, and the
        // optional number labels show the raw values. The research label's presence decides
        // whether all four labels are written.
        if (pLabelResearchNum != null)
        {
            ((UILabel) pLabelResearchNum.GetComponent(typeof(UILabel))).text = compEmployee.pResearch.ToString();
            ((UILabel) pLabelSellNum.GetComponent(typeof(UILabel))).text = compEmployee.pSell.ToString();
            ((UILabel) pLabelAdvertiseNum.GetComponent(typeof(UILabel))).text = compEmployee.pAdvertise.ToString();
            ((UILabel) pLabelMotivateNum.GetComponent(typeof(UILabel))).text = compEmployee.pMotivate.ToString();
        }
        // Energy uses the same 0–100 to 0–1 scaling, while progress comes straight from the
        // employee's status box.
        UpdateEnergy(compEmployee.pEnergy * 0.01f);
        UpdateProgress(compEmployee.pCompStatusBox.GetProgress());
    }
    
    /// <summary>
    /// Grey and lock are cleared and the energy widgets shown again after binding because this slot
    /// may have been locked, greyed or emptied before.
    /// </summary>
    public virtual void  SetEmployee(GameObject employee)
    {
        // Must be stored before ChangeCharacter runs, because ChangeCharacter reads pEmployee for
        // non-panel cards.
        pEmployee = employee;
        ChangeCharacter();
        pGrey.SetActive(false);
        pLock.SetActive(false);
        pEnergyBar.SetActive(true);
        pEnergyIcon.SetActive(true);
        pEnergyFront.SetActive(true);
        pEnergyBack.SetActive(true);
    }
    
    /// <summary>
    /// Blanks every field, hides the energy widgets and zeroes progress, then clears grey and lock
    /// so that SetLockedEmployee can add them back.
    /// </summary>
    public virtual void  SetEmptyEmployee()
    {
        if (pType == "motivate" || pType == "fire")
            ((UISprite) pFace.GetComponent(typeof(UISprite))).spriteName = "Silhouette S";
        else
        {
            ((UISprite) pFace.GetComponent(typeof(UISprite))).spriteName = "Silhouette L";
            ((UILabel) pTaskLong.GetComponent(typeof(UILabel))).text = string.Empty;
        }
        if (pEffectStar != null)
        {
            pEffectStar.SetActive(false);
            pEffectLabel.SetActive(false);
        }
        ((UISprite) pFace.GetComponent(typeof(UISprite))).MakePixelPerfect();
        int faceDepth = - 1;
        Vector3 facePosition = pFace.transform.localPosition;
        facePosition.z = faceDepth;
        pFace.transform.localPosition = facePosition;
        ((UILabel) pName.GetComponent(typeof(UILabel))).text = string.Empty;
        ((UILabel) pSalary.GetComponent(typeof(UILabel))).text = "$0,000/mo.";
        ((UILabel) pTaskShort.GetComponent(typeof(UILabel))).text = string.Empty;
        ((UISlider) pResearchBar.GetComponent(typeof(UISlider))).sliderValue = 0;
        ((UISlider) pSellBar.GetComponent(typeof(UISlider))).sliderValue = 0;
        ((UISlider) pAdvertiseBar.GetComponent(typeof(UISlider))).sliderValue = 0;
        ((UISlider) pMotivateBar.GetComponent(typeof(UISlider))).sliderValue = 0;
        if (pLabelResearchNum != null)
        {
            ((UILabel) pLabelResearchNum.GetComponent(typeof(UILabel))).text = "0";
            ((UILabel) pLabelSellNum.GetComponent(typeof(UILabel))).text = "0";
            ((UILabel) pLabelAdvertiseNum.GetComponent(typeof(UILabel))).text = "0";
            ((UILabel) pLabelMotivateNum.GetComponent(typeof(UILabel))).text = "0";
        }
        pEnergyBar.SetActive(false);
        pEnergyIcon.SetActive(false);
        pEnergyFront.SetActive(false);
        pEnergyBack.SetActive(false);
        ((UISlider) pStatusBar.GetComponent(typeof(UISlider))).sliderValue = 0;
        pGrey.SetActive(false);
        pLock.SetActive(false);
    }
    
    public virtual void  SetLockedEmployee()
    {
        // Builds on the empty layout and then turns on grey and lock. The order matters because
        // SetEmptyEmployee switches both off.
        SetEmptyEmployee();
        pGrey.SetActive(true);
        pLock.SetActive(true);
    }
    
    /// <summary>
    /// Strips the task buttons, close button and background. EmployeesMenu calls this after every
    /// SetEmployee, SetEmptyEmployee or SetLockedEmployee.
    /// </summary>
    public virtual void  MakeMenuCard()
    {
        pButtonAssignTask.SetActive(false);
        pButtonCancelTask.SetActive(false);
        pButtonTaskComplete.SetActive(false);
        pButtonClose.SetActive(false);
        pPanelBackground.SetActive(false);
    }
    
    /// <summary>
    /// Greys the card and turns off its BoxCollider so collider-based clicks no longer reach it;
    /// Enable reverses both steps.
    /// </summary>
    public virtual void  Disable()
    {
        pGrey.SetActive(true);
        ((BoxCollider) gameObject.GetComponent(typeof(BoxCollider))).enabled = false;
    }
    
    public virtual void  Enable()
    {
        pGrey.SetActive(false);
        ((BoxCollider) gameObject.GetComponent(typeof(BoxCollider))).enabled = true;
    }
    
    /// <summary>
    /// Uses the GameState cached in Start and the pID of the employee bound by SetEmployee.
    /// </summary>
    public virtual void  Motivate()
    {
        pCompGameState.ActionMotivate(((Employee) pEmployee.GetComponent(typeof(Employee))).pID);
    }
    
    public virtual void  OpenTabMenu()
    {
        // The tab menu object is activated before TabMenu.Open is called on its component.
        pTabs.SetActive(true);
        ((TabMenu) pTabs.GetComponent(typeof(TabMenu))).Open();
    }
    
    /// <summary>
    /// Gated by the tutorial like CloseButton; a rejected click leaves the tab menu closed.
    /// </summary>
    public virtual void  AssignTaskClick()
    {
        if (!YTBVars.pTutorial.Click("assignTask"))
            return ;
        OpenTabMenu();
    }
    
    /// <summary>
    /// Acts on GameState.pActiveEmployee rather than pEmployee, and does not refresh the card
    /// itself.
    /// </summary>
    public virtual void  CancelTaskClick()
    {
        ((Employee) GameState.pActiveEmployee.GetComponent(typeof(Employee))).CancelTask();
    }
    
    public virtual void  TaskCompleteClick()
    {
        ((Employee) GameState.pActiveEmployee.GetComponent(typeof(Employee))).GiveReport();
        // Refreshes right after GiveReport so the buttons match the employee's new task state.
        UpdateCard();
    }
    
    public virtual void Main()
    {
    }
}
