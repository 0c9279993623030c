using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void SelectShowsTheEmployeeOnThePanelCard()
    {
        OfficeScene.Build();
        Simulation.Frame();
        ((Employee) OfficeScene.Find("Ann").GetComponent(typeof(Employee))).JOnClick();
        Assert.Equal("Ann", ((UILabel) OfficeScene.Find("Employee Card/Name").GetComponent(typeof(UILabel))).text);
    }
}
