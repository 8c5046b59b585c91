/*
 * Runs the example's commands against a scene rebuilt for each test and asserts on object states
 * and printed output. xUnit makes a new instance per test, so the constructor sends Console output
 * to a StringWriter and calls Build each time. Parallel runs are turned off because the console,
 * Engine.scene and Program.objects are static and shared.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job run as the start runs it: a fresh scene from the example, then its commands.
/// </summary>
public class JobTests
{
    private readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Console.SetOut(output);
        Program.Build();
    }

    /// <summary>
    /// This checks activeSelf, not activeInHierarchy, so a child can count as on while its parent
    /// is hidden.
    /// </summary>
    private static bool On(string name) => Program.objects[name].activeSelf;

    private static T Get<T>(string name) => Program.objects[name].GetComponent<T>();

    private static void Run(params string[] lines) => Array.ForEach(lines, Program.Run);

    [Fact]
    public void MenuAdvancesThenStartsTheGameOnce()
    {
        // The first press moves the menu from its screen to the narration screen.
        Run("press key");
        Assert.True(On("NarrationScreen") && !On("MenuScreen"));
        // The narration screen is expected to advance only on a button of c1, the controller set
        // on the menu.
        Run("press c1XboxA");
        Assert.True(On("InfosScreen") && !On("NarrationScreen"));
        Run("press key");
        Assert.True(On("Game"));
        // GameObject.Find returns only active objects still in the scene, so null means the menu
        // is gone or hidden.
        Assert.Null(GameObject.Find("Menu"));
    }

    [Fact]
    public void GearsLightTheFirstIconsAndOneCharacter()
    {
        // Two gears light icons 1 and 2 and show only the second character image.
        Run("gears Conk 2");
        Assert.True(On("ConkGear1") && On("ConkGear2") && !On("ConkGear3"));
        Assert.True(On("ConkCharacter2") && !On("ConkCharacter1") && !On("ConkCharacter3"));
    }

    [Fact]
    public void PartsShowAndHideByCode()
    {
        // The test expects codes 4 and 3 to show the body and leg, codes 2 and 1 to hide them, and
        // an unknown code 7 to print Default.
        Run("parts Conk 4", "parts Conk 3");
        Assert.True(On("ConkBody") && On("ConkLeg"));
        Run("parts Conk 2", "parts Conk 1", "parts Conk 7");
        Assert.False(On("ConkBody") || On("ConkLeg"));
        Assert.Contains("Default", output.ToString());
    }

    [Fact]
    public void TotalSetsTheTextAndTheRepairCount()
    {
        Run("total Conk 5");
        Assert.Equal("5x", Get<Text>("ConkTotal").text);
        Assert.Equal(5, Get<RepairScreen>("ConkRepair").gearsNumber);
    }

    [Fact]
    public void BodyRepairSpendsAGearOnceUntilClosed()
    {
        // With a total of 0, pressing Y leaves the broken body broken; after the total is set to
        // 9, the same press spends one gear, 9 to 8.
        Run("total Conk 0", "break Conk body", "repair Conk", "press c1XboxY");
        Assert.Equal(0, Part("empty_HurtboxBody").durability);
        Run("total Conk 9", "press c1XboxY");
        Assert.Equal(8, Get<GameManager>("GameManager").gearsConk);
        Assert.Equal("8x", Get<Text>("ConkTotal").text);
        Assert.Equal(1, Part("empty_HurtboxBody").durability);
        Assert.True(On("ConkBody") && !On("ConkRepairTop"));
        // A second break before the screen closes is not repaired again and costs no gear.
        Run("break Conk body", "press c1XboxY");
        Assert.Equal(8, Get<RepairScreen>("ConkRepair").gearsNumber);
        Assert.Equal(0, Part("empty_HurtboxBody").durability);
    }

    [Fact]
    public void LegRepairSpendsAGear()
    {
        // The leg is repaired with X, and the repair screen's own gear text shows the new total.
        Run("total Conk 0", "break Conk leg", "repair Conk", "press c1XboxX");
        Assert.Equal(0, Part("empty_HurtboxLeg").durability);
        Run("total Conk 9", "press c1XboxX");
        Assert.Equal(8, Get<GameManager>("GameManager").gearsConk);
        Assert.Equal("8x", Get<Text>("ConkRepairGears").text);
        Assert.Equal(1, Part("empty_HurtboxLeg").durability);
        Assert.True(On("ConkLeg") && !On("ConkRepairBottom"));
    }

    [Fact]
    public void CloseTakesTheTotalFromTheGameManager()
    {
        Run("break Bepis body", "repair Bepis", "press c2XboxY");
        // Respawn is turned off here so the assertion below shows that closing the screen turns it
        // back on.
        Get<PlayerRespawn>("Bepis").enabled = false;
        Run("press c2XboxA");
        Assert.False(On("BepisRepairHolder"));
        Assert.True(On("BepisRepairTop") && On("BepisRepairBottom"));
        Assert.Equal(8, Get<RepairScreen>("BepisRepair").gearsNumber);
        Assert.Equal("8x", Get<Text>("BepisTotal").text);
        Assert.True(Get<PlayerRespawn>("Bepis").enabled);
    }

    [Fact]
    public void ButtonPlaysItsSounds()
    {
        Run("hover", "click");
        // The hover and the click each print the name of the source they played.
        Assert.Contains("sound: UI_Click\n", output.ToString());
        Assert.Contains("sound: UI_ConfirmFeedback\n", output.ToString());
    }

    [Fact]
    public void OtherControllerRepairsAndClosesNothing()
    {
        // Buttons of c2 neither repair Conk's body nor close Conk's screen.
        Run("break Conk body", "repair Conk", "press c2XboxY", "press c2XboxA");
        Assert.Equal(0, Part("empty_HurtboxBody").durability);
        Assert.True(On("ConkRepairHolder"));
    }

    [Fact]
    public void IntactPartIsNotRepaired()
    {
        Run("repair Conk", "press c1XboxY");
        Assert.Equal(9, Get<GameManager>("GameManager").gearsConk);
        Assert.True(On("ConkRepairTop"));
    }

    [Fact]
    public void UnknownTagRemovesNoGear()
    {
        // An unknown tag matches no case, so neither total changes.
        Get<GameManager>("GameManager").RemovePoint("Other");
        Assert.Equal(9, Get<GameManager>("GameManager").gearsConk);
        Assert.Equal(9, Get<GameManager>("GameManager").gearsBepis);
    }

    /// <summary>
    /// Only Conk's direct children are searched.
    /// </summary>
    private static PlayerPartsLife Part(string name) => Program.objects["Conk"].transform.Find(name).GetComponent<PlayerPartsLife>();
}
