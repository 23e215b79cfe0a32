/*
 * Tests the Utils, FileSystem, ApplicationConfiguration and Cache helpers inside a fresh temporary
 * folder, which each test instance creates and then deletes with everything in it. The
 * configuration tests write real .config files and read them back through a new
 * ApplicationConfiguration, so each change is checked as saved to disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GALROVIA.IO;
using GALROVIA.Utilities;
using Xunit;

public class UtilitiesTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "galrovia-tests-" + Guid.NewGuid().ToString("N"));

    public UtilitiesTests()
    {
        Directory.CreateDirectory(folder);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    [Fact]
    public void StartupPathIsTheFolderOfTheRunningProgram()
    {
        // The expected folder comes from the first command-line argument, made into an absolute
        // path.
        string program = Path.GetFullPath(Environment.GetCommandLineArgs()[0]);

        Assert.Equal(Path.GetDirectoryName(program), Utils.StartupPath());
    }

    [Fact]
    public void SplitCutsOnTheWholeSeparator()
    {
        // The separator is matched as a whole string, and scanning resumes after each match. In
        // a;;;b the first two semicolons split and the third stays with b. Text without the
        // separator comes back as a single part.
        Assert.Equal(new[] { "a", "b,c" }, Utils.Split("a;;b,c", ";;"));
        Assert.Equal(new[] { "a", "" }, Utils.Split("a;;", ";;"));
        Assert.Equal(new[] { "a", ";b" }, Utils.Split("a;;;b", ";;"));
        Assert.Equal(new[] { "a", ";" }, Utils.Split("a;;;", ";;"));
        Assert.Equal(new[] { ";" }, Utils.Split(";", ";;"));
        // A null input or a null separator throws ArgumentNullException.
        Assert.Throws<ArgumentNullException>(() => Utils.Split(null, ";"));
        Assert.Throws<ArgumentNullException>(() => Utils.Split("a", null));
    }

    [Fact]
    public void GetFilesRecursiveListsMatchingFilesAndEveryFolder()
    {
        string sub = Directory.CreateDirectory(Path.Combine(folder, "sub")).FullName;
        File.WriteAllText(Path.Combine(folder, "a.jpg"), "");
        File.WriteAllText(Path.Combine(folder, "b.txt"), "");
        File.WriteAllText(Path.Combine(sub, "c.jpg"), "");

        List<string> found = FileSystem.GetFilesRecursive(folder, "*.jpg");

        found.Sort();
        // Folders are listed alongside the matching files whatever the pattern, so sub appears
        // while b.txt does not. A missing root gives an empty list.
        Assert.Equal(new[] { Path.Combine(folder, "a.jpg"), sub, Path.Combine(sub, "c.jpg") }, found);
        Assert.Empty(FileSystem.GetFilesRecursive(Path.Combine(folder, "missing"), "*"));
    }

    [Fact]
    public void ApplicationConfigurationReadsTheCallersConfigAndUpdatesIt()
    {
        // The parameterless constructor reads Tests.exe.config from the base folder, so the test
        // writes that file there and removes it in finally.
        string config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tests.exe.config");
        File.WriteAllText(config, "<configuration><appSettings><add key=\"colour\" value=\"red\"/></appSettings></configuration>");
        try
        {
            ApplicationConfiguration settings = new ApplicationConfiguration();
            Assert.Equal("red", settings.AppSettings["colour"]);

            // The new value contains XML special characters, and it must read back unchanged after
            // Update.
            settings.AppSettings["colour"] = "<blue & green>";
            settings.Update();

            Assert.Equal("<blue & green>", new ApplicationConfiguration(config).AppSettings["colour"]);
        }
        finally
        {
            File.Delete(config);
        }
    }

    [Fact]
    public void ApplicationConfigurationUpdatesAGivenFile()
    {
        string config = Path.Combine(folder, "User.config");
        File.WriteAllText(config, "<configuration><appSettings><add key=\"size\" value=\"1\"/></appSettings></configuration>");

        ApplicationConfiguration settings = new ApplicationConfiguration(config);
        // Keys added to AppSettings are written by Update alongside the existing ones.
        settings.AppSettings.Add("name", "x");
        settings.Update();

        Dictionary<string, string> read = new ApplicationConfiguration(config).AppSettings;
        Assert.Equal("1", read["size"]);
        Assert.Equal("x", read["name"]);
        // A missing file throws FileNotFoundException as soon as the object is constructed.
        Assert.Throws<FileNotFoundException>(() => new ApplicationConfiguration(Path.Combine(folder, "missing.config")));
    }

    [Fact]
    public void CopyToCachePutsTheFileInTheCallersSubfolder()
    {
        string file = Path.Combine(folder, "picture.png");
        File.WriteAllText(file, "new");
        // The cache subfolder inside CacheFolder is named after the folder that holds the test
        // assembly.
        string expected = Path.Combine(folder, "cache", Path.GetFileName(Path.GetDirectoryName(typeof(UtilitiesTests).Assembly.Location)));
        Directory.CreateDirectory(expected);
        // An older copy is placed first to show that it gets overwritten; copying twice must leave
        // one file and no nested folder.
        File.WriteAllText(Path.Combine(expected, "picture.png"), "old");
        Cache.CacheFolder = Path.Combine(folder, "cache");

        Cache.CopyToCache(file);
        Cache.CopyToCache(file);

        Assert.Equal(Path.Combine(folder, "cache"), Cache.CacheFolder);
        Assert.Empty(Directory.GetDirectories(expected));
        Assert.Equal("new", File.ReadAllText(Path.Combine(expected, "picture.png")));
    }
}
