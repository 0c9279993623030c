/*
 * Each test drives the built office the way the host does: Run sends command lines such as "call",
 * "set" and "wait", and fails on any "error:" in the output. Time moves on through those "wait"
 * lines or through Simulation.Frame and RunUntil. The checks then read labels, positions,
 * visibility and the public fields of Employee and GameState. The OfficeTest constructor rebuilds
 * the scene and runs one frame before every test, so no test depends on another's state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the game does, each started the way the program starts it.</summary>
public class GameplayTests : OfficeTest
{
    /// <summary>
    /// The card slides to x 0.5 when it opens and back to -250.5 when closed; one second of "wait"
    /// is enough for each slide to finish.
    /// </summary>
    [Fact]
    public void ClickShowsTheEmployeeOnThePanelCardAndCloseSlidesItOut()
    {
        Run("call Ann JOnClick", "wait 1");
        Assert.Equal(0.5f, At("Employee Card").x, 3);
        Assert.Equal("Ann", Text("Employee Card/Name"));
        Assert.Equal("$15,000/mo.", Text("Employee Card/Salary"));
        Assert.Equal("40", Text("Employee Card/LabelResearchNum"));
        Assert.Equal("20", Text("Employee Card/LabelSellNum"));
        // Ann starts with enough energy for face 0, which the energy rule test gives only above
        // 66.
        Assert.Equal("Face Icon 0", Get<UISprite>("Employee Card/EnergyIcon").spriteName);
        Assert.Equal("Idle", Text("Employee Card/TaskShort"));
        Run("call \"Employee Card\" CloseButton", "wait 1");
        Assert.Equal(-250.5f, At("Employee Card").x, 3);
    }

    [Fact]
    public void StudyReportsTheStatBeforeAndAfterAndRaisesStatPayAndSalaries()
    {
        Employee ann = Emp("Ann");
        // The card must show Ann before "call Tabs" can assign her a task. The slider near half at
        // 5 seconds and the completion by 10.5 seconds put the study at about ten seconds.
        Run("call Ann JOnClick", "call Tabs Study sell", "wait 5");
        Assert.Equal("Study: Sell", Text("Employee Card/TaskLong"));
        Assert.InRange(Get<UISlider>("Employee Card/StatusBar").sliderValue, 0.45f, 0.55f);
        Run("wait 5.5");
        // A finished task waits for the report: pTaskComplete is set and the exclamation mark
        // appears over her.
        Assert.True(ann.pTaskComplete);
        Assert.True(Shown("Ann/Exclamation"));
        Run("call \"Employee Card\" TaskCompleteClick");
        Assert.Equal("Sell went from 20 to 22 (+2).", Text("Dialogue Box/Result"));
        Run(CloseDialogue);
        // The stat rises from 20 to 22 and the salary from 15,000 to 15,300. The HUD total of
        // $60,300 includes her new salary.
        Assert.Equal((22, 15300), (ann.pSell, ann.pSalary));
        Assert.Equal((true, false), (Shown("Employee Card/ButtonAssignTask"), Shown("Employee Card/ButtonTaskComplete")));
        Assert.Equal("$60,300", Text("HUD Salaries"));
    }

    [Fact]
    public void ResearchReportsAndShowsTheOpportunityFound()
    {
        // A Research stat of 100 makes an opportunity certain; the market cases of the opportunity
        // rule test give "fair" or "partner" at 100 and "none" at 0.
        Run("set Ben Employee.pResearch 100", "call Ben JOnClick", "call Tabs Research market", "wait 10.5", "call Ben GiveReport");
        Assert.Equal("Research complete.", Text("Dialogue Box/Result"));
        // The opportunity panel stays hidden until the result dialogue is closed.
        Assert.False(Shown("Opportunity"));
        Run(CloseDialogue);
        Assert.True(Shown("Opportunity"));
        Assert.Contains(Text("Opportunity/Name"), new[] { "Trade fair", "Partner" });
    }

    [Fact]
    public void SellBringsCashInTheProductsRangeAndLowersItsPopularity()
    {
        // The product sits in pProductsSelling only while a sale runs, and is taken out once the
        // report is given.
        Run("call Ben JOnClick", "call Tabs Sell widget");
        Assert.True(State.pProductsSelling.ContainsKey("widget"));
        Run("wait 10.5", "call Ben GiveReport", CloseDialogue);
        // Cash is expected to equal the sale alone, inside Ben's widget range of 700 to 1,400 with
        // no effect. The same number is formatted with "#,#" in the result line.
        Assert.InRange(State.pCash, 700, 1400);
        Assert.Equal("Sales brought in $" + State.pCash.ToString("#,#") + ".", Text("Dialogue Box/Result"));
        Assert.Equal(0.4f, State.GetPopularity("widget"), 3);
        Assert.False(State.pProductsSelling.ContainsKey("widget"));
    }

    [Theory]
    [InlineData("radio")]
    [InlineData("3")]
    public void AdvertiseByMediumNameOrNumberRaisesPopularity(string medium)
    {
        // "radio" and "3" both end as pTaskVar "radio", so the medium can be given by name or by
        // number.
        Run("call Ben JOnClick", "call Tabs Advertise " + medium + " gadget");
        Assert.Equal("Advertise: Gadget", Text("Employee Card/TaskLong"));
        Assert.Equal("radio", Emp("Ben").pTaskVar);
        Run("wait 10.5", "call Ben GiveReport", CloseDialogue);
        Assert.InRange(State.GetPopularity("gadget"), 0.75f, 0.9f);
        Assert.False(State.pProductsAdvertising.ContainsKey("gadget"));
    }

    [Fact]
    public void MotivatorWalksToTheColleagueTalksBoostsEnergyAndWalksBack()
    {
        Employee ann = Emp("Ann"), ben = Emp("Ben");
        // Ben starts at 40 energy, so his gain can be read off his final value.
        Run("set Ben Employee.pEnergy 40", "call Ann JOnClick", "call \"Motivate Card\" SetEmployee Ben", "call \"Motivate Card\" Motivate");
        Assert.Equal("walking", ann.pStatus);
        Assert.Equal((true, false, "Working", "Motivate: Ben"), (Shown("Employee Card/ButtonCancelTask"), Shown("Employee Card/ButtonAssignTask"), Text("Employee Card/TaskShort"), Text("Employee Card/TaskLong")));
        // While he is being motivated, Ben is frozen and pMotivatedEmployees holds the single
        // entry 2, the value that RemoveMotivate 2 clears in the rule tests.
        Assert.True(ben.pMotivateFreeze);
        Assert.Equal(new[] { 2 }, State.pMotivatedEmployees.Cast<int>());
        // After 4 seconds Ann has reached Ben's talk node desk2Talk and plays talkBack.
        Run("wait 4");
        Assert.Equal(("desk2Talk", "working", "talkBack"), (ann.pCurrentNode, ann.pStatus, ann.pCurrentAnimation));
        Run("wait 15");
        Assert.Equal(("idle", "Idle"), (ann.pStatus, Text("Employee Card/TaskShort")));
        // After the talk she walks back to her own seat at (-120, 40, -20), and the card shows her
        // as Idle.
        Assert.Equal(new Vector3(-120, 40, -20), At("Ann"));
        Run("call Ann GiveReport", CloseDialogue);
        // 40 + 44 = 84. Giving the report also unfreezes Ben and empties the motivated list.
        Assert.Equal("Ben gained 44 energy.", Text("Dialogue Box/Result"));
        Assert.Equal(84f, ben.pEnergy, 3);
        Assert.False(ben.pMotivateFreeze);
        Assert.Empty(State.pMotivatedEmployees);
    }

    [Fact]
    public void CancelStopsOneTaskAndCancellingAProductStopsEveryTaskOnIt()
    {
        // Ann sells the widget, Ben advertises it on radio, and Cleo studies, so only Cleo's task
        // is not tied to a product.
        Run("call Ann JOnClick", "call Tabs Sell widget", "call Ben JOnClick", "call Tabs Advertise radio widget",
            "call Cleo JOnClick", "call Tabs Study sell", "wait 1");
        // Cancelling the widget on each of the three stops Ann and Ben and empties both product
        // tables, while Cleo keeps working.
        Run("call Ann CancelProductTask widget", "call Ben CancelProductTask widget", "call Cleo CancelProductTask widget");
        Assert.Equal(("idle", "idle", "working"), (Emp("Ann").pStatus, Emp("Ben").pStatus, Emp("Cleo").pStatus));
        Assert.Empty(State.pProductsSelling);
        Assert.Empty(State.pProductsAdvertising);
        // The card still shows Cleo, the last one clicked, so CancelTaskClick stops her study. Her
        // status box, numbered 9, drops to zero progress.
        Run("call \"Employee Card\" CancelTaskClick");
        Assert.Equal("idle", Emp("Cleo").pStatus);
        Assert.Equal(0, Get<StatusBox>("Status Box 9").GetProgress());
        // A cancelled study never completes, even after more than its usual ten seconds.
        Run("wait 10");
        Assert.False(Emp("Cleo").pTaskComplete);
    }

    [Fact]
    public void FiredEmployeeWalksToTheBossTalksAndLeavesThroughTheDoor()
    {
        // StartFire overrides the running study: Cleo walks to desk0Talk by the boss's desk.
        Run("call Cleo JOnClick", "call Tabs Study sell", "call Cleo StartFire", "wait 5");
        Assert.Equal("desk0Talk", Emp("Cleo").pCurrentNode);
        Assert.Equal("Clear your desk.", Text("Dialogue Box/Dialogue"));
        // Closing the dialogue sends her out through the door. After that both she and her status
        // box are hidden and her study never completes.
        Run(CloseDialogue, "wait 6");
        Assert.False(Shown("Cleo"));
        Assert.False(Shown("Status Box 9"));
        Assert.False(Emp("Cleo").pTaskComplete);
    }

    [Fact]
    public void EnergyDrainsWhileWorkingAndAtZeroTheEmployeeGoesOnVacationAndComesBack()
    {
        Employee ben = Emp("Ben");
        // Working drains energy: 40 falls to 39.4 over the two seconds, and 39.4 is above 33, so
        // the face is 1.
        Run("set Ben Employee.pEnergy 40", "call Ben JOnClick", "call Tabs Study research", "wait 2");
        Assert.Equal(39.4f, ben.pEnergy, 3);
        Assert.Equal("Face Icon 1", Get<UISprite>("Employee Card/EnergyIcon").spriteName);
        // Near-zero energy sends Ben to vacationTalk, and his energy is reset to 30.
        Run("set Ben Employee.pEnergy 0.5", "wait 2");
        Assert.Equal(("vacationTalk", 30f), (ben.pTask, ben.pEnergy));
        Run("wait 5");
        Assert.Equal("I need a break.", Text("Dialogue Box/Dialogue"));
        Run(CloseDialogue, "wait 6");
        // After the dialogue he leaves under moraleLeave and stands at x -500, where he stays for
        // the vacation.
        Assert.Equal("moraleLeave", ben.pEffect);
        Assert.Equal(-500, At("Ben").x);
        Run("wait 20");
        // The return notice must be closed before he walks back to his seat at (120, 40, -20) and
        // becomes clickable again.
        Assert.Equal("Ben is back from vacation.", Text("Message Box/Message"));
        Run(CloseMessage, "wait 6");
        Assert.Equal(("idle", true, "none"), (ben.pStatus, ben.pIsClickable, ben.pEffect));
        Assert.Equal(new Vector3(120, 40, -20), At("Ben"));
    }

    [Fact]
    public void TimedBoostShowsAStarAndEndsWithANoticeAndASeminarLeaveReturnsWithItsIncrease()
    {
        Employee ann = Emp("Ann");
        // The arguments "sellBoost 2 3" show up as "2X Sell" and run out after about 3 seconds,
        // since the notice is there at 3.2.
        Run("call Ann SetEffect sellBoost 2 3", "call Ann JOnClick");
        Assert.True(Shown("Employee Card/EffectStar"));
        Assert.Equal("2X Sell", Text("Employee Card/EffectLabel"));
        Run("wait 3.2");
        Assert.Equal("Ann's boost has run out.", Text("Message Box/Message"));
        Run(CloseMessage, "wait 0.1");
        Assert.Equal("none", ann.pEffect);
        // "researchIncrease 4 0 3" sends Ann away on leave at x -500. She comes back with Research
        // 40 + 4 = 44, in her seat desk1.
        Run("call Ann SetEffect researchIncrease 4 0 3", "wait 5");
        Assert.Equal(("leave", -500f), (ann.pTask, At("Ann").x));
        Run("wait 8");
        Assert.Equal("Ann is back and her Research rose by 4.", Text("Message Box/Message"));
        Run(CloseMessage, "wait 0.2");
        Assert.Equal((44, "desk1", true), (ann.pResearch, ann.pCurrentNode, ann.pIsClickable));
    }

    [Theory]
    [InlineData("StartBossEnter", 1, "I'm here to check on the office.")]
    [InlineData("StartBossFired", 1, "Good work this month.")]
    [InlineData("StartBossFired", 5, "This office is closing. Well done, all of you.")]
    public void VisitingBossWalksInTalksAndLeavesAndIgnoresClicks(string start, int level, string dialogue)
    {
        // The level is set before the boss starts; at level 5 StartBossFired gives the closing
        // speech. The click sent while he walks must not stop him.
        Run("set GameState GameState.pLevel " + level, "call \"Mr. Grant\" " + start, "call \"Mr. Grant\" JOnClick", "wait 6");
        Assert.Equal(dialogue, Text("Dialogue Box/Dialogue"));
        Assert.True(Shown("Mr. Grant"));
        Run(CloseDialogue, "wait 6");
        Assert.False(Shown("Mr. Grant"));
    }

    [Fact]
    public void PlayerBossWalksInFromTheDoorToHisDesk()
    {
        // The player boss begins at the door point (0, -200, 0) and is idle at desk0 within six
        // seconds.
        Run("call Boss PlayerBossEnter");
        Assert.Equal(new Vector3(0, -200, 0), At("Boss"));
        Run("wait 6");
        Assert.Equal(("desk0", "idle"), (Emp("Boss").pCurrentNode, Emp("Boss").pStatus));
    }

    [Theory]
    [InlineData("Dan", null)]
    [InlineData("Ben", "Ben has joined the team.")]
    public void NewHireWalksInIntroducesHimselfAndSitsAndTypes4And9GetANotice(string name, string notice)
    {
        Employee hire = Emp(name);
        // Every hire speaks the same greeting and then sits at the node for his pDesk. Ben's
        // arrival raises a join notice and Dan's raises none.
        Run("call " + name + " StartIntroduce", "wait 6");
        Assert.Equal("Hi, I'm glad to be here!", Text("Dialogue Box/Dialogue"));
        Run(CloseDialogue, "wait 6");
        Assert.Equal(("desk" + hire.pDesk, true), (hire.pCurrentNode, hire.pIsClickable));
        Assert.Equal(notice != null, Shown("Message Box"));
        if (notice != null)
            Assert.Equal(notice, Text("Message Box/Message"));
    }

    [Fact]
    public void NamePromptPreviewsTheTypeAndNamesTheHireAsTyped()
    {
        // While the prompt is open, window 2 is active; it shows the default name "Dana" and the
        // type's salary and stats.
        Run("call Dan GetEmployeeName");
        Assert.True(Shown("Enter Name"));
        Assert.Equal(2, JVars.pActiveWindow);
        Assert.Equal("Dana", Text("Enter Name/NameLabel"));
        Assert.Equal("$15,000", Text("Enter Name/Employee Panel/LabelSalary"));
        Assert.Equal("40", Text("Enter Name/Employee Panel/LabelAdvertiseNum"));
        // The typed name replaces the default, and closing the prompt makes window 1 active again.
        Run("set \"Enter Name/Input\" UIInput.text Zed", "call \"Enter Name\" Done", "wait 0.1");
        Assert.Equal("Zed", Emp("Dan").pName);
        Assert.False(Shown("Enter Name"));
        Assert.Equal(1, JVars.pActiveWindow);
    }

    [Fact]
    public void EmployeesMenuOpensOverAGreyPanelWithTheStaffAndCloses()
    {
        // The host passes the staff as a comma list. Boss gets no numbered card, so Ann is on card
        // 1 and Cleo on card 3.
        Run("call \"Employees Menu\" Open Boss,Ann,Ben,Cleo 5", "wait 1");
        Assert.Equal(("Ann", "Cleo"), (Text("Employees Menu/Card 1/Name"), Text("Employees Menu/Card 3/Name")));
        // Cards in this menu hide their close buttons. A grey panel and window 2 cover the office
        // until CloseClick.
        Assert.False(Shown("Employees Menu/Card 1/ButtonClose"));
        Assert.True(Shown("Grey Panel"));
        Assert.Equal(2, JVars.pActiveWindow);
        Run("call \"Employees Menu\" CloseClick");
        Assert.False(Shown("Employees Menu"));
        Assert.False(Shown("Grey Panel"));
        Assert.Equal(1, JVars.pActiveWindow);
    }

    [Theory]
    [InlineData("Ann")]
    [InlineData("Ben")]
    public void WalkingWithEitherTweenTurnsAndTakesDepthFromZonesAndOtherWalkers(string name)
    {
        Employee walker = Emp(name);
        // Each walker must pass near x 0 within 3 seconds, facing rotated to 180 by then. Below y
        // -190 it must play walkFront at depth -44.
        Run("call " + name + " WalkTo door");
        Assert.True(RunUntil(() => Math.Abs(At(name).x) < 60, 3));
        Assert.Equal(180, walker.pEmployee.transform.rotation.y);
        Assert.True(RunUntil(() => At(name).y < -190, 4));
        Assert.Equal(("walking", "walkFront", -44f), (walker.pStatus, walker.pCurrentAnimation, At(name).z));
        // The test then expects the walker to be idle within one more second, with its desk as the
        // current node.
        Assert.True(RunUntil(() => walker.pStatus == "idle", 1));
        Assert.Equal("desk" + walker.pDesk, walker.pCurrentNode);
    }

    [Fact]
    public void IdleEmployeeSitsAndAPhoneTaskCyclesPickupTalkAndHangUp()
    {
        Employee ann = Emp("Ann");
        // An idle employee sits at local offset (-2, 4, 0) inside its object.
        Assert.Equal(("idle", "sit"), (ann.pStatus, ann.pCurrentAnimation));
        Assert.Equal(new Vector3(-2, 4, 0), ann.pEmployee.transform.localPosition);
        Run("call Ann JOnClick", "call Tabs Sell gadget");
        // Only changes of clip are recorded. Over 310 frames the selling call runs through the
        // phone cycle twice and ends seated.
        List<string> clips = new List<string> { ann.pCurrentAnimation };
        for (int frame = 0; frame < 310; frame++)
        {
            Simulation.Frame();
            if (clips.Last() != ann.pCurrentAnimation)
                clips.Add(ann.pCurrentAnimation);
        }
        Assert.Equal(new[] { "phonePickup", "phoneTalk", "phoneHangUp", "phonePickup", "phoneTalk", "sit" }, clips);
    }

    [Fact]
    public void ExclamationBobsAndPunchesWhenATaskEndsAndHidesOnTheReport()
    {
        // At 10.05 seconds the study has just ended, so the exclamation starts both its bob and
        // its punch.
        Run("call Ann JOnClick", "call Tabs Study sell", "wait 10.05");
        Assert.True(Shown("Ann/Exclamation"));
        float low = float.MaxValue, high = float.MinValue, scale = 1;
        for (int frame = 0; frame < 60; frame++)
        {
            Simulation.Frame();
            low = Math.Min(low, At("Ann/Exclamation").y);
            high = Math.Max(high, At("Ann/Exclamation").y);
            // The scale peak comes from the punch's sine curve, which gives base scale plus punch
            // at the halfway point, starting from a scale of 1.
            scale = Math.Max(scale, OfficeScene.Find("Ann/Exclamation").transform.localScale.x);
        }
        Assert.InRange(low, 30, 31);
        Assert.InRange(high, 39, 40);
        Assert.InRange(scale, 1.5f, 1.7f);
        // The report hides the mark, puts its scale back to 1 and shows the face icon again.
        Run("call Ann GiveReport");
        Assert.False(Shown("Ann/Exclamation"));
        Assert.Equal(1, OfficeScene.Find("Ann/Exclamation").transform.localScale.x);
        Assert.True(Shown("Ann/Icon"));
    }

    [Fact]
    public void SmallCardBindsAnEmployeeGreysOutAndShowsEmptyOrLocked()
    {
        // Cleo's small face sprite is "Face 9 S". Disable turns off the card's collider and shows
        // the grey cover, and Enable reverses both.
        Run("call \"Fire Card\" SetEmployee Cleo");
        Assert.Equal(("Face 9 S", "Cleo"), (Get<UISprite>("Fire Card/Face").spriteName, Text("Fire Card/Name")));
        Run("call \"Fire Card\" Disable");
        Assert.Equal((false, true), (Get<BoxCollider>("Fire Card").enabled, Shown("Fire Card/Grey")));
        Run("call \"Fire Card\" Enable");
        Assert.Equal((true, false), (Get<BoxCollider>("Fire Card").enabled, Shown("Fire Card/Grey")));
        // An empty slot shows the small silhouette with no name and no lock, and a locked slot
        // adds the lock.
        Run("call \"Fire Card\" SetEmptyEmployee");
        Assert.Equal(("Silhouette S", "", false), (Get<UISprite>("Fire Card/Face").spriteName, Text("Fire Card/Name"), Shown("Fire Card/Lock")));
        Run("call \"Fire Card\" SetLockedEmployee");
        Assert.True(Shown("Fire Card/Lock"));
        // Binding an employee again hides the lock and shows the energy bar and icon.
        Run("call \"Fire Card\" SetEmployee Ben");
        Assert.Equal((false, true, true), (Shown("Fire Card/Lock"), Shown("Fire Card/EnergyBar"), Shown("Fire Card/EnergyIcon")));
    }
}
