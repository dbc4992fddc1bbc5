/*
 * Opens the typewriter journal through scripted input and checks the typing rules, page turning
 * and the text files written under the scene's home folder. Open starts play and clicks the
 * journal. Passing an existing home lets a later Scene see files that an earlier one wrote. The
 * last test covers what holding the paper and the bottle does to the journal.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class JournalTests
{
    /// <summary>
    /// Builds Documents/TRAWL/"Year Y - Day D - Entry N.txt" under the home folder from today's
    /// year and day of year, so it only matches entries saved on the same day.
    /// </summary>
    static string Entry(Scene scene, int number)
    {
        return Path.Combine(scene.Home, "Documents", "TRAWL", "Year " + DateTime.Now.Year + " - Day " + DateTime.Now.DayOfYear + " - Entry " + number + ".txt");
    }

    static Scene Open(string home = null)
    {
        Scene scene = new Scene(home);
        scene.Play();
        scene.Run("look Journal\npress Mouse0\nframes 1");
        return scene;
    }

    [Fact]
    public void JournalIsTypedAndSaved()
    {
        Scene scene = Open();
        Assert.True(scene["journalGUI"].activeSelf);
        Assert.Equal(Menu.MenuStates.Journal, scene.Get<Menu>("Menu").menuState);
        Assert.True(scene.Get<PlayerMovement>("Player")._journalActive);
        Assert.True(scene.Get<Blur>("FirstPersonCharacter").enabled);
        Vector3 carriage = scene["Carriage"].transform.localPosition, paper = scene["TypewriterPaper"].transform.localPosition;

        // One Return counts as one line, and typing moves the carriage left and the paper up.
        scene.Run("type Dear diary,\npress Return\ntype Day one.");
        Assert.Equal("Dear diary,\nDay one.", scene.Get<Text>("journalText").text);
        Assert.Equal(1, scene.Get<Typewriter>("Typewriter").lines);
        Assert.True(scene["Carriage"].transform.localPosition.x < carriage.x);
        Assert.True(scene["TypewriterPaper"].transform.localPosition.y > paper.y);

        // Leaving with Escape saves the page followed by a blank line, the divider and a blank
        // line.
        scene.Run("press Escape\nframes 1");
        Assert.Equal(Menu.MenuStates.Game, scene.Get<Menu>("Menu").menuState);
        Assert.False(scene["journalGUI"].activeSelf);
        Assert.Equal("Dear diary,\nDay one.\n\n----------------- -=- -----------------\n\n", File.ReadAllText(Entry(scene, 1)));
    }

    [Fact]
    public void JournalRules()
    {
        Scene scene = Open();
        Text text = scene.Get<Text>("journalText"), page = scene.Get<Text>("PageNumber");
        scene.Get<Typewriter>("Typewriter").maxCharactersPerLine = 3;
        // Before any text is typed, RightArrow leaves the page number at 1.
        scene.Run("press RightArrow");
        Assert.Equal("1", page.text);
        // With three characters per line, a hyphen ends the line after "abc" and the further
        // characters are dropped.
        scene.Run("type a\ntype b\ntype c\ntype d\ntype e");
        Assert.Equal("abc-", text.text);
        scene.Run("press Return\ntype f");
        Assert.Equal("abc-\nf", text.text);
        // Backspace strikes an x over the last character rather than deleting it.
        scene.Run("press Backspace\nframes 1");
        Assert.Equal("abc-\nx", text.text);

        scene.Run("press RightArrow\nframes 1");
        Assert.Equal("2", page.text);
        scene.Run("type g\npress LeftArrow\nframes 1");
        Assert.Equal("1", page.text);
        // Coming back to page 1 leaves "- \n" added after its last line.
        Assert.Equal("abc-\nx- \n", text.text);
        scene.Run("press Mouse1\nframes 1");
        // Right-click saves both pages, each one followed by the divider block.
        Assert.Equal("abc-\nx- \n\n\n----------------- -=- -----------------\n\ng\n\n----------------- -=- -----------------\n\n", File.ReadAllText(Entry(scene, 1)));

        // A second session in the same home writes Entry 2 instead of overwriting Entry 1.
        Open(scene.Home).Run("press Escape");
        Assert.True(File.Exists(Entry(scene, 2)));
    }

    [Fact]
    public void PaperGoesBackOrIntoTheBottleThatIsThrown()
    {
        Scene scene = new Scene();
        scene.Play();
        scene.Run("look PaperCollider\npress Use");
        Assert.Same(scene["FirstPersonCharacter"].transform, scene["PaperScroll"].transform.parent);
        Assert.False(scene["TypewriterPaper"].activeSelf);
        Assert.False(scene["PaperCollider"].activeSelf);
        scene.Run("look Bottle\nframes 1");
        Assert.True(scene["PaperScrollOutlineOnly"].activeSelf);

        // While the scroll is held the journal does not open, and six frames later the typewriter
        // paper is back.
        scene.Run("look Journal\npress Mouse0\nframes 1");
        Assert.False(scene["journalGUI"].activeSelf);
        Assert.False(scene["TypewriterPaper"].activeSelf);
        scene.Run("frames 6");
        Assert.True(scene["TypewriterPaper"].activeSelf);

        scene.Run("look PaperCollider\npress Use\nlook BottleMessage\npress Use");
        Assert.True(scene["PaperScrollBottle"].activeSelf);
        scene.Run("look Journal\npress Mouse0\nframes 1");
        Assert.False(scene["journalGUI"].activeSelf);
        scene.Run("look BottleMessage\npress Use");
        Assert.NotSame(scene["FirstPersonCharacter"].transform, scene["BottleMessage"].transform.parent);
        // The bottle is not held right after Use, and 90 frames later a second Use moves the cork
        // to the bottle and takes it.
        scene.Run("frames 90\npress Use");
        Assert.True(scene["CorkBottle"].activeSelf);
        Assert.False(scene["CorkDesk"].activeSelf);
        Assert.Same(scene["FirstPersonCharacter"].transform, scene["BottleMessage"].transform.parent);
        scene.Run("look Journal\npress Mouse0\nframes 1");
        Assert.False(scene["journalGUI"].activeSelf);

        // Throwing at the wall frees the bottle onto layer 20 with forward speed over 5.
        scene.Run("look BottleWall\npress Use\nframes 10");
        GameObject bottle = scene["BottleMessage"];
        Assert.Equal(20, bottle.layer);
        Assert.Null(bottle.transform.parent);
        Assert.True(bottle.GetComponent<Rigidbody>().velocity.z > 5);
        // The menu still shows Game 170 frames after the throw and has begun fading out by frame
        // 180.
        scene.Run("frames 160");
        Assert.Equal(Menu.MenuStates.Game, scene.Get<Menu>("Menu").menuState);
        scene.Run("frames 10");
        Assert.Equal(Menu.MenuStates.FadeOut, scene.Get<Menu>("Menu").menuState);
    }
}
