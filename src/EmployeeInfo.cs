/*
 * Shows the base stats and salary of an employee type rather than of a hired employee. ShowInfo
 * takes the face from that type's template in GameState.pEmployeeTypes and parses the four stats
 * from JFunc.GetData("employees", type, …) strings. It prices the salary as the sum of the stats
 * times the template's pSalaryPerPoint. Each group of widgets (bars, number labels, salary labels)
 * is written only when it is assigned in the scene.
 */
using System;

using Boo.Lang;

using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EmployeeInfo : MonoBehaviour
{
    public GameObject pResearchBar;
    public GameObject pSellBar;
    public GameObject pAdvertiseBar;
    public GameObject pMotivateBar;
    public GameObject pResearchLabel;
    public GameObject pSellLabel;
    public GameObject pAdvertiseLabel;
    public GameObject pMotivateLabel;
    public GameObject pLabelSalary;
    public GameObject pLabelSalaryTitle;
    public GameObject pFace;
    int pType;
    GameState pCompGameState;
    public GameObject pLabelResearchNum;
    public GameObject pLabelSellNum;
    public GameObject pLabelAdvertiseNum;
    public GameObject pLabelMotivateNum;
    /// <summary>
    /// Defaults to the large " L" face variant.
    /// </summary>
    public virtual void  ShowInfo(int type)
    {
        ShowInfo(type, "L");
    }
    
    public virtual void  ShowInfo(int type, string size)
    {
        // GameState is looked up by name on every call rather than cached once.
        pCompGameState = ((GameState) GameObject.Find("GameState").GetComponent(typeof(GameState)));
        pType = type;
        Employee compEmployee = ((Employee) pCompGameState.pEmployeeTypes[pType].GetComponent(typeof(Employee)));
        print(YTBVars.pFaceStrings[compEmployee.pType] + size);
        // The face name is the pFaceStrings entry, then a space, then the size, so size "S"
        // selects the small sprite.
        string faceStr = YTBVars.pFaceStrings[compEmployee.pType] + " " + size;
        ((UISprite) pFace.GetComponent(typeof(UISprite))).spriteName = faceStr;
        ((UISprite) pFace.GetComponent(typeof(UISprite))).MakePixelPerfect();
        int faceDepth = - 1;
        Vector3 facePosition = pFace.transform.localPosition;
        facePosition.z = faceDepth;
        pFace.transform.localPosition = facePosition;
        int researchNum = UnityBuiltins.parseInt(JFunc.GetData("employees", type.ToString(), "research"));
        int sellNum = UnityBuiltins.parseInt(JFunc.GetData("employees", type.ToString(), "sell"));
        int advertiseNum = UnityBuiltins.parseInt(JFunc.GetData("employees", type.ToString(), "advertise"));
        int motivateNum = UnityBuiltins.parseInt(JFunc.GetData("employees", type.ToString(), "motivate"));
        int sum = researchNum + sellNum + advertiseNum + motivateNum;
        // Example: stats of 20, 30, 10 and 40 sum to 100 points, and at 50 per point the salary is
        // 5000, shown as "$5,000". With the "#,#" format, a salary of 0 renders with no digits.
        int salary = sum * compEmployee.pSalaryPerPoint;
        // The research bar's presence decides whether all four bars are written, and the research
        // number label does the same for the number labels.
        if (pResearchBar != null)
        {
            ((UISlider) pResearchBar.GetComponent(typeof(UISlider))).sliderValue = researchNum * 0.01f;
            ((UISlider) pSellBar.GetComponent(typeof(UISlider))).sliderValue = sellNum * 0.01f;
            ((UISlider) pAdvertiseBar.GetComponent(typeof(UISlider))).sliderValue = advertiseNum * 0.01f;
            ((UISlider) pMotivateBar.GetComponent(typeof(UISlider))).sliderValue = motivateNum * 0.01f;
        }
        if (pLabelResearchNum != null)
        {
            ((UILabel) pLabelResearchNum.GetComponent(typeof(UILabel))).text = researchNum.ToString();
            ((UILabel) pLabelSellNum.GetComponent(typeof(UILabel))).text = sellNum.ToString();
            ((UILabel) pLabelAdvertiseNum.GetComponent(typeof(UILabel))).text = advertiseNum.ToString();
            ((UILabel) pLabelMotivateNum.GetComponent(typeof(UILabel))).text = motivateNum.ToString();
        }
        print(pLabelSalary + " " + pLabelSalaryTitle);
        // When a title label exists, the salary label is placed 7 units past the title's end. The
        // title's width is taken as relativeSize.x times scale.x and added to the title's x.
        // Without a title, a single line is written using the localized "salary" string, ": $" and
        // the amount.
        if (pLabelSalary != null && pLabelSalaryTitle != null)
        {
            ((UILabel) pLabelSalaryTitle.GetComponent(typeof(UILabel))).text = JFunc.GetString("monthlySalaryIs");
            ((UILabel) pLabelSalary.GetComponent(typeof(UILabel))).text = "$" + salary.ToString("#,#");
            float salaryXPos = 7 + ((UILabel) pLabelSalaryTitle.GetComponent(typeof(UILabel))).relativeSize.x * pLabelSalaryTitle.transform.localScale.x + pLabelSalaryTitle.transform.localPosition.x;
            Vector3 salaryPosition = pLabelSalary.transform.localPosition;
            salaryPosition.x = salaryXPos;
            pLabelSalary.transform.localPosition = salaryPosition;
        }
        else if (pLabelSalary != null && pLabelSalaryTitle == null)
        {
            print("should be doing this");
            ((UILabel) pLabelSalary.GetComponent(typeof(UILabel))).text = JFunc.GetString("salary") + ": $" + salary.ToString("#,#");
        }
    }
    
    public virtual void Main()
    {
    }
}
