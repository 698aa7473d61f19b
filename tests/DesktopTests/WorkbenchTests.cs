/*
 * These tests open sample codeplugs from the samples folder, read fields by full path as the
 * window displays them, and change them with SetValue before saving and reopening. Other tests
 * build plug-in tree nodes, or write their own definition and data files into a fresh temp folder
 * so each check sees only the files it made. The file named by CMT.Utility.LogManager.LogFile is
 * read back to confirm that a bad list value and an unknown transform function are reported.
 */
using System;
using System.IO;
using System.Linq;
using Pritatro.CommonTool.ConfigManager;
using Pritatro.CommonTool.CPSCore.StartUp;
using Pritatro.CommonTool.DL;
using Xunit;

/// <summary>
/// Drives the program's own start path: the plug-in tree beside the program, its AutoStart
/// command's window, the codeplug definitions and the BL functions it reaches by name.
/// </summary>
public class WorkbenchTests
{
    /// <summary>
    /// The three parent steps climb from the build output folder back up to where the samples
    /// folder sits.
    /// </summary>
    static readonly string Samples = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../samples/");

    static MainWindow Open(string sample)
    {
        var window = new MainWindow();
        window.OpenCodeplug(Samples + sample);
        return window;
    }

    static string Value(MainWindow window, string path)
    {
        // First throws when no field has that path, so a mistyped path fails the test instead of
        // comparing against a default.
        return window.ShownValue(window.Document.Fields.First(f => f.FullName == path));
    }

    [Fact]
    public void AutoStartBuildsTheWorkbenchCommand()
    {
        var items = PlugInTreeSingleton.PlugInTree.GetTreeNode(PlugInPath.AutoStart).BuildChildItems(null);
        // Assert.Single checks that the AutoStart node yields exactly one item and hands that item
        // on for the type check.
        Assert.IsType<OpenWorkbenchCommand>(Assert.Single(items.Cast<object>()));
    }

    [Fact]
    public void NomeCodeplugShowsComputedValues()
    {
        var w = Open("nome.cpg");
        Assert.Equal("0121", Value(w, "/root/DynamicBlock/scan_list"));
        Assert.Equal("2 2", Value(w, "/root/DynamicBlock/preset_channels0"));
        Assert.Equal("1 On", Value(w, "/root/DynamicBlock/compander"));
        Assert.Equal("Preset channel 1", Value(w, "/root/Virtual/ergoBtnSubTitle1"));
        Assert.Equal("2", Value(w, "/root/Virtual/ergoBtnSub1"));
        Assert.Equal("151000000", Value(w, "/root/FreqBlock/FreqBlock[0]/freq"));
        // Unused rows outside the band show the band start.
        Assert.Equal("136000000", Value(w, "/root/FreqBlock/FreqBlock[2]/freq"));
        Assert.Equal("05", Value(w, "/root/Virtual/regionCode"));
        // Firmware R01.06 reads the old code count, 121, which is too few for the tone list.
        Assert.Equal("False", Value(w, "/root/Virtual/plVisible"));
    }

    [Fact]
    public void SoloCodeplugShowsComputedValues()
    {
        var w = Open("solo.cpg");
        Assert.Equal("3231", Value(w, "/root/Global/scanList"));
        Assert.Equal("2 Alert B", Value(w, "/root/Global/wrxAlertChan"));
        Assert.Equal("012345", Value(w, "/root/CH/Channels/Channel/Channel[0]/fips"));
        Assert.Equal("", Value(w, "/root/CH/Channels/Channel/Channel[1]/fips"));
        Assert.Equal("1", Value(w, "/root/CH/Channels/Channel/Channel[0]/freqMode"));
        Assert.Equal("0", Value(w, "/root/CH/Channels/Channel/Channel[1]/freqMode"));
        Assert.Equal("Caf€", Value(w, "/root/CH/Channels/Channel/Channel[0]/voiceText"));
    }

    [Fact]
    public void EditsPackIntoBytesThatReopen()
    {
        var w = Open("solo.cpg");
        w.SetValue("/root/Global/wrxAlertChan", "1");
        w.SetValue("/root/CH/Channels/Channel/Channel[0]/name", "Base");
        w.SetValue("/root/Global/scanList", "0110");
        string saved = Path.GetTempFileName();
        w.Document.Save(saved);
        w.OpenCodeplug(saved);
        // The shown value joins the stored number to its item text, so storing 1 reads back as 1
        // followed by that item's name.
        Assert.Equal("1 Alert A", Value(w, "/root/Global/wrxAlertChan"));
        Assert.Equal("Base", Value(w, "/root/CH/Channels/Channel/Channel[0]/name"));
        // Channels 1 and 3 carry the alert and channel 2 is disabled, so only channel 0's bit is kept.
        Assert.Equal("3230", Value(w, "/root/Global/scanList"));

        var nome = Open("nome.cpg");
        nome.SetValue("/root/DynamicBlock/preset_channels0", "1");
        nome.SetValue("/root/DynamicBlock/compander", "0");
        nome.Document.Save(saved);
        nome.OpenCodeplug(saved);
        Assert.Equal("1 1", Value(nome, "/root/DynamicBlock/preset_channels0"));
        // The raw byte at offset 40 of the saved data is checked as well as the shown text, so the
        // edits must reach the packed bytes and not only the field.
        Assert.Equal(2, nome.Document.Data[40]);
    }

    [Fact]
    public void TextsFollowTheChosenLanguage()
    {
        var w = Open("nome.cpg");
        Assert.Equal("Receive", Value(w, "/root/Virtual/rxTxGroupName"));
        Assert.Equal("136.000000 - 174.000000", Value(w, "/root/Virtual/freqRange"));
        // After SetLanguage the same fields are read again, so both the texts and the decimal
        // comma in the frequency range must come from the new language.
        w.SetLanguage("Fde_de");
        Assert.Equal("Empfangen", Value(w, "/root/Virtual/rxTxGroupName"));
        Assert.Equal("Direktmodus", Value(w, "/root/Virtual/repeaterMode"));
        Assert.Equal("136,000000 - 174,000000", Value(w, "/root/Virtual/freqRange"));
        // A text that is no key comes back as itself.
        Assert.Equal("Alpha", Value(w, "/root/DynamicBlock/ChannelBlock/ChannelBlock[0]/name"));
    }

    [Fact]
    public void ConfigFilePathsResolveAgainstTheDefinitionFolder()
    {
        // The first ConfigFiles item must name an existing nome.xml in the codeplugs folder beside
        // the program, compared as full paths.
        var items = PlugInTreeSingleton.PlugInTree.GetTreeNode(PlugInPath.ConfigFiles).BuildChildItems(null).Cast<string>().ToList();
        Assert.True(File.Exists(items[0]));
        Assert.Equal(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "codeplugs/nome.xml")), Path.GetFullPath(items[0]));

        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        string tool = Path.Combine(dir, "tool.xml");
        File.WriteAllText(tool, "<PlugIn><Runtime><Import assembly=\"" + AppDomain.CurrentDomain.BaseDirectory + "Pritatro.CommonTool.ResourceManager.dll\"/></Runtime>"
            + "<Path name=\"/Workspace/ConfigFiles\"><ConfigFile path=\"/etc/rooted.xml\"/><ConfigFile path=\"a.xml\"/></Path></PlugIn>");
        // A tree built from its own file keeps a rooted path as given and joins a relative one to
        // that file's folder.
        var own = new PlugInTree(tool).GetTreeNode(PlugInPath.ConfigFiles).BuildChildItems(null);
        Assert.Equal("/etc/rooted.xml", own[0]);
        Assert.Equal(Path.Combine(dir, "a.xml"), own[1]);
    }

    [Fact]
    public void BadCodesAndFieldsReachTheLoggers()
    {
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        // The definition declares a 10-byte codeplug for model BADMODEL. It has a list field at
        // offset 8 that allows only 0 and 1, and a field at offset 9 whose unpack function does
        // not exist.
        File.WriteAllText(Path.Combine(dir, "def.xml"), "<Codeplug model=\"BADMODEL\" version=\"1\" series=\"X\" codepage=\"1252\" size=\"10\"><Node name=\"root\">"
            + "<Field name=\"mode\" kind=\"List\" offset=\"8\" bits=\"8\" vct=\"VCTInteger\" cpt=\"CPTList\"><Item value=\"0\" text=\"A\"/><Item value=\"1\" text=\"B\"/></Field>"
            + "<Field name=\"odd\" kind=\"Str\" offset=\"9\" bits=\"8\" vct=\"VCTASCII\" cpt=\"CPTCustomized\" unpack=\"NoSuchFunction\"/></Node></Codeplug>");
        // The data opens with the eight ASCII bytes of the model name. It then holds 7 at offset
        // 8, which is no list value, and 65 at offset 9.
        File.WriteAllBytes(Path.Combine(dir, "cp.bin"), new byte[] { (byte)'B', (byte)'A', (byte)'D', (byte)'M', (byte)'O', (byte)'D', (byte)'E', (byte)'L', 7, 65 });
        var doc = Document.Open(Path.Combine(dir, "cp.bin"), new[] { Path.Combine(dir, "def.xml") });
        // A stored value with no matching item leaves AbsIndex at -1.
        Assert.Equal(-1, ((ListField)doc.Fields[0]).AbsIndex);
        // Open returned without throwing, so both faults must appear only as ERROR lines in the
        // shared log file.
        string log = File.ReadAllText(CMT.Utility.LogManager.LogFile);
        Assert.Contains("[UnPack_Logger] ERROR Transform error:/root/mode", log);
        Assert.Contains("[UnPack_Logger] ERROR /root/odd transform can't found function:NoSuchFunction", log);
    }
}
