/*
 * These tests call game objects directly or through the host to check single rules: caps and
 * thresholds, timers, path finding, table lookups, the message queue and host errors. Ticks is a
 * component that counts the "Tick" messages a JTimer sends to it. Staff and Message build the
 * Array and Hashtable arguments that EmployeesMenu and MessageBox take.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and error paths that the game's actions rest on.</summary>
public class RuleTests : OfficeTest
{
    /// <summary>
    /// Gets one increment per "Tick" message, so pCount is the number of timer firings.
    /// </summary>
    public class Ticks : MonoBehaviour
    {
        public int pCount;

        public void Tick() => pCount++;
    }

    /// <summary>
    /// Collects the named scene objects into an Array in the given order.
    /// </summary>
    static UnityScript.Lang.Array Staff(params string[] names)
    {
        UnityScript.Lang.Array staff = new UnityScript.Lang.Array();
        foreach (string name in names)
            staff.Add(OfficeScene.Find(name));
        return staff;
    }

    /// <summary>
    /// Builds a one-button message; a null target leaves button1Target null.
    /// </summary>
    static Hashtable Message(string message, string target, string function) => new Hashtable {
        { "title", "Notice" }, { "message", message }, { "button1Text", "Close" },
        { "button1Target", target == null ? null : OfficeScene.Find(target) }, { "button1Function", function } };

    [Fact]
    public void MenuSplitsItsSixCardsIntoFilledEmptyAndLockedWithoutASeventh()
    {
        // Boss is given no numbered card, so the three others fill cards 1 to 3.
        Get<EmployeesMenu>("Employees Menu").Open(Staff("Boss", "Ann", "Ben", "Cleo"), 5);
        Assert.Equal("Cleo", Text("Employees Menu/Card 3/Name"));
        Assert.Equal("Silhouette L", Get<UISprite>("Employees Menu/Card 4/Face").spriteName);
        // With the limit 5, card 4 is an unlocked empty slot and cards 5 and 6 show locks; card 6
        // is also greyed.
        Assert.Equal(new[] { false, true, true }, new[] { 4, 5, 6 }.Select(card => Shown("Employees Menu/Card " + card + "/Lock")));
        Assert.True(Shown("Employees Menu/Card 6/Grey"));
    }

    [Fact]
    public void MotivationBoostEffectMultipliesTheEnergyGiven()
    {
        // Ben is set to 20 energy so that the gain of 66 fits, since 20 + 66 = 86.
        Run("set Ben Employee.pEnergy 20", "call Ann SetEffect motivationBoost 1.5 100", "call Ann JOnClick",
            "call \"Motivate Card\" SetEmployee Ben", "call \"Motivate Card\" Motivate", "wait 19", "call Ann GiveReport", CloseDialogue);
        // 66 is 1.5 times the 44 a plain motivation gives in the gameplay test.
        Assert.Equal("Ben gained 66 energy.", Text("Dialogue Box/Result"));
        Assert.Equal(86f, Emp("Ben").pEnergy, 3);
    }

    [Fact]
    public void LeaveOfThreeTicksReturnsOnTheThirdTick()
    {
        Employee ann = Emp("Ann");
        Run("call Ann SetEffect researchIncrease 4 0 3");
        // Timing starts when Ann reaches the door point at x -500. At 2.5 seconds she is still on
        // leave, and by 3.5 she is returning.
        Assert.True(RunUntil(() => At("Ann").x == -500, 6));
        Run("wait 2.5");
        Assert.Equal("leave", ann.pTask);
        Run("wait 1");
        Assert.Equal("returnFromLeave", ann.pTask);
    }

    [Fact]
    public void NamePromptReturnsToTheWindowItWasOpenedFromAndAnEmptyNameFallsBackToTheDefault()
    {
        // The prompt is opened from window 2, so closing it must return to window 2, not to 1.
        JFunc.ChangeActiveWindow(2, "Main GUI Camera");
        // An empty typed name falls back to the default "Dana".
        Run("call Dan GetEmployeeName", "set \"Enter Name/Input\" UIInput.text \"\"",
            "call \"Enter Name\" Done", "wait 0.1");
        Assert.False(Shown("Enter Name"));
        Assert.Equal("Dana", Emp("Dan").pName);
        Assert.Equal(2, JVars.pActiveWindow);
    }

    [Fact]
    public void StatsAreCappedAt99ByStudyAndByAnInstantIncrease()
    {
        Run("set Ann Employee.pSell 98", "call Ann JOnClick", "call Tabs Study sell", "wait 10.5", "call Ann GiveReport");
        // The result line reports the full +2 even though the stat stops at 99.
        Assert.Equal("Sell went from 98 to 99 (+2).", Text("Dialogue Box/Result"));
        // The duration -1 and the 0 make the increase land at once, with the notice raised
        // straight away.
        Run(CloseDialogue, "set Ben Employee.pAdvertise 97", "call Ben SetEffect advertiseIncrease 5 -1 0");
        Assert.Equal("Ben is back and his Advertise rose by 5.", Text("Message Box/Message"));
        Run(CloseMessage, "wait 0.1");
        Assert.Equal((99, 99), (Emp("Ann").pSell, Emp("Ben").pAdvertise));
    }

    [Theory]
    [InlineData(67, 0)]
    [InlineData(66, 1)]
    [InlineData(34, 1)]
    [InlineData(33, 3)]
    public void EnergyPicksTheFaceAbove66Above33OrTheLowest(float energy, int face)
    {
        // The adjustment is energy - 100, so each case assumes Ann starts at 100. For example, 67
        // means an adjustment of -33. Both the scene sprite id and the card icon must agree on the
        // face.
        Run("call Ann JOnClick", "call Ann AdjustEnergy " + (energy - 100));
        Assert.Equal(face, Get<tk2dSprite>("Ann/Icon").spriteId);
        Assert.Equal("Face Icon " + face, Get<UISprite>("Employee Card/EnergyIcon").spriteName);
    }

    [Fact]
    public void RunningTutorialRefusesAClickItDoesNotExpectAndMovesOnWithTheOneItDoes()
    {
        // With the tutorial active at step tutAssign, CloseButton is refused and the card stays at
        // x 0.5. AssignTaskClick is accepted, opens Tabs and moves the tutorial to tutSell.
        Run("set Tutorial Tutorial.pID tutAssign", "set Tutorial Tutorial.pActive true", "call Ann JOnClick",
            "call \"Employee Card\" CloseButton", "wait 1");
        Assert.Equal(0.5f, At("Employee Card").x, 3);
        Run("call \"Employee Card\" AssignTaskClick");
        Assert.True(Shown("Tabs"));
        Assert.Equal("tutSell", Get<Tutorial>("Tutorial").pID);
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 3)]
    public void TimerCountsOnlyInItsWindowThenLoopsOrStops(bool loop, int ticks)
    {
        GameObject holder = new GameObject("Timer");
        Ticks counter = (Ticks) holder.AddComponent(typeof(Ticks));
        JTimer timer = (JTimer) holder.AddComponent(typeof(JTimer));
        // While window 2 is not active, 2 seconds pass without a tick. Once it is active, 3.5
        // seconds give one tick without looping and three with it.
        timer.Setup(1, 2, "Tick", holder);
        timer.pLoop = loop;
        Simulation.Run(2);
        Assert.Equal(0, counter.pCount);
        JVars.pActiveWindow = 2;
        Simulation.Run(3.5f);
        Assert.Equal(ticks, counter.pCount);
    }

    [Fact]
    public void MapFindsTheShortestPathAndRejectsUnknownNodes()
    {
        JMap map = Get<JMap>("Office");
        // The path leaves out the start node and ends at the goal. Its last tween point (0, 120,
        // -10) is desk0's position.
        UnityScript.Lang.Array path = map.FindPath("door", "desk0");
        Assert.Equal(new[] { "hall", "hallTop", "bossEnter", "desk0Up", "desk0" }, path.Cast<Hashtable>().Select(node => (string) node["name"]));
        Assert.Equal(new Vector3(0, 120, -10), map.PathToITweenPath(path).Last());
        // A path from a node to itself is empty, and an unknown node at either end throws
        // ArgumentException.
        Assert.Empty(map.FindPath("desk1", "desk1"));
        Assert.Throws<ArgumentException>(() => map.FindPath("door", "roof"));
        Assert.Throws<ArgumentException>(() => map.FindPath("roof", "door"));
    }

    [Fact]
    public void MissingTableRowOrFieldIsAnError()
    {
        // An unknown row, an unknown field or an unknown table each throw ArgumentException.
        Assert.Equal("Widget", JFunc.GetData("products", "widget", "name"));
        Assert.Throws<ArgumentException>(() => JFunc.GetData("products", "sprocket", "name"));
        Assert.Throws<ArgumentException>(() => JFunc.GetData("products", "widget", "weight"));
        Assert.Throws<ArgumentException>(() => JFunc.GetData("prices", "widget", "name"));
    }

    [Fact]
    public void MessageBoxShowsQueuedMessagesInTurnAndSendsEachButtonsFunction()
    {
        MessageBox box = Get<MessageBox>("Message Box");
        // Messages are queued and shown one at a time. Closing one sends its button function to
        // its target: after the second message closes, Disappear moves Cleo from -120 to -500.
        box.AddMessage(Message("first", null, "none"));
        box.AddMessage(Message("second", "Cleo", "Disappear"));
        box.Open();
        Assert.Equal("first", Text("Message Box/Message"));
        Run(CloseMessage);
        Assert.Equal(("second", true, true), (Text("Message Box/Message"), Shown("Message Box"), box.pActive));
        Assert.Equal(-120, At("Cleo").x);
        Run(CloseMessage);
        Assert.Equal((false, false), (Shown("Message Box"), box.pActive));
        Assert.Equal(-500, At("Cleo").x);
    }

    [Fact]
    public void RemovingAMotivatedEmployeeReversesOnlyTheWalkOfHerMotivator()
    {
        Employee ann = Emp("Ann");
        // RemoveMotivate 3 matches no entry, so Ann keeps her motivate task.
        Run("call Ann JOnClick", "call \"Motivate Card\" SetEmployee Ben", "call \"Motivate Card\" Motivate", "wait 1",
            "call GameState RemoveMotivate 3");
        Assert.Equal("motivate", ann.pTask);
        float away = At("Ann").x;
        // Removing entry 2 turns Ann back mid-walk and unfreezes Ben. She ends idle at her seat
        // without a completed task.
        Run("call GameState RemoveMotivate 2", "wait 0.5");
        Assert.True(At("Ann").x < away);
        Assert.False(Emp("Ben").pMotivateFreeze);
        Assert.Empty(State.pMotivatedEmployees);
        Run("wait 2");
        Assert.Equal(("idle", false), (ann.pStatus, ann.pTaskComplete));
        Assert.Equal(new Vector3(-120, 40, -20), At("Ann"));
    }

    [Theory]
    [InlineData("none", null, 700, 1400)]
    [InlineData("sellBoost", "2", 1400, 2800)]
    public void SaleRangeIsPriceTimesPopularityTimesSellSkillTimesASellBoost(string effect, string factor, float low, float high)
    {
        Employee ben = Emp("Ben");
        ben.pEffect = effect;
        ben.pEffectVar = factor;
        // Ben's widget range is 700 to 1,400 with no effect. A sellBoost of "2" doubles both ends
        // to 1,400 and 2,800.
        Assert.Equal(low, State.GetSellLow("widget", ben.gameObject), 2);
        Assert.Equal(high, State.GetSellHigh("widget", ben.gameObject), 2);
    }

    [Theory]
    [InlineData("market", 100, "fair partner")]
    [InlineData("market", 0, "none")]
    [InlineData("payroll", 100, "none")]
    public void OpportunityIsFoundWithTheResearchStatAsChanceOrIsNone(string type, int research, string expected)
    {
        // A market search with Research 100 finds "fair" or "partner", and one with 0 finds
        // "none". A payroll search finds "none" even at 100.
        Assert.Contains(State.GetOpportunity(type, research, true), expected.Split(' '));
    }

    [Theory]
    [InlineData(2, 1)]
    [InlineData(-5, 0)]
    public void PopularityStaysBetweenZeroAndOne(float change, float expected)
    {
        // Popularity is clamped: +2 stops at 1 and -5 stops at 0, whatever the widget started at.
        State.AdjustProductPopularity("widget", change);
        Assert.Equal(expected, State.GetPopularity("widget"));
    }

    [Fact]
    public void HostPrintsAnErrorForABadCommandAndGoesOn()
    {
        // Each bad line prints its own "error:" line and the host goes on, so the final click
        // still puts Ben on the card.
        string output = Host("call Nobody Foo", "call Ann Foo", "get Ann Employee.pNothing", "call Ann JOnClick", "call Tabs Study juggling",
            "call Ben JOnClick");
        Assert.Contains("error: no object Nobody", output);
        Assert.Contains("error: Ann has no method Foo", output);
        Assert.Contains("error: Ann has no Employee.pNothing", output);
        Assert.Contains("error: no text for juggling in the strings table", output);
        Assert.Equal("Ben", Text("Employee Card/Name"));
    }
}
