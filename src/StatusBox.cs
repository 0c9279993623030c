using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// The box beside an employee ("Status Box N", N the employee type) that shows its action and runs
/// the action's progress while the office window is active. At the end the employee gets
/// ActionComplete.
/// </summary>
[Serializable]
public class StatusBox : MonoBehaviour
{
    public GameObject pLabel;
    public GameObject pBar;
    // Seconds that an action takes without a speed boost.
    public float pTaskTime = 10;
    GameObject pEmployee;
    EmployeeCard pCompEmployeeCard;
    bool pRunning;
    float pProgress;

    public virtual void Start()
    {
        pCompEmployeeCard = ((EmployeeCard) ((GameState) GameObject.Find("GameState").GetComponent(typeof(GameState))).pEmployeeCard.GetComponent(typeof(EmployeeCard)));
    }

    public virtual void SetEmployee(GameObject employee)
    {
        pEmployee = employee;
    }

    public virtual void SetAction(string action, string detail)
    {
        ((UILabel) pLabel.GetComponent(typeof(UILabel))).text = JFunc.GetString(action);
        pProgress = 0;
        pRunning = true;
        gameObject.SetActive(true);
    }

    /// <summary>From 0 to 1.</summary>
    public virtual float GetProgress()
    {
        return pProgress;
    }

    public virtual void CancelTask()
    {
        pRunning = false;
        pProgress = 0;
        ((UILabel) pLabel.GetComponent(typeof(UILabel))).text = string.Empty;
        ((UISlider) pBar.GetComponent(typeof(UISlider))).sliderValue = 0;
    }

    /// <summary>Counts the stat gain up on the label, one a frame.</summary>
    public virtual IEnumerator AnimateStat(string type, int from, int amount)
    {
        for (int shown = from; shown <= amount; shown++)
        {
            ((UILabel) pLabel.GetComponent(typeof(UILabel))).text = "+" + shown + " " + type;
            yield return null;
        }
    }

    /// <summary>A speed boost of "2" halves the time.</summary>
    public virtual void Update()
    {
        if (!pRunning || JVars.pActiveWindow != 1)
            return;
        Employee compEmployee = ((Employee) pEmployee.GetComponent(typeof(Employee)));
        float speed = 1;
        if (compEmployee.pEffect == "allBoost" || compEmployee.pEffect == "speedBoost")
            speed = UnityBuiltins.parseFloat(compEmployee.pEffectVar);
        pProgress = Math.Min(1, pProgress + Time.deltaTime * speed / pTaskTime);
        ((UISlider) pBar.GetComponent(typeof(UISlider))).sliderValue = pProgress;
        if (GameState.pActiveEmployee == pEmployee)
            pCompEmployeeCard.UpdateProgress(pProgress);
        if (pProgress < 1)
            return;
        pRunning = false;
        compEmployee.ActionComplete();
    }
}
