/*
 * Checks the RegistryIO value and key helpers against a throwaway key under HKEY_CURRENT_USER,
 * addressed both as one full path string and as a root enum plus subkey. Dispose removes the whole
 * test tree, and does not fail if the tree is already absent, so every test starts from nothing.
 * Missing keys are checked to be reported as null, false or empty, or refused with an exception.
 */
using System;
using System.Collections.Generic;
using GALROVIA.Win32.Registry;
using Microsoft.Win32;
using Xunit;

public class RegistryIOTests : IDisposable
{
    private const string Sub = @"Software\GALROVIATests";
    private const string Key = @"HKEY_CURRENT_USER\" + Sub;
    private const RegistryIO.RegistryRoots HKCU = RegistryIO.RegistryRoots.HKCU;

    public void Dispose()
    {
        Registry.CurrentUser.DeleteSubKeyTree(Sub, false);
    }

    [Fact]
    public void ValuesAreSetReadCheckedAndDeleted()
    {
        RegistryIO.SetRegValue(Key, "Theme", "RennoLor");
        // Passing DWord stores the text as a number, so reading it back gives the int 30, while
        // the default kind keeps the value a string.
        RegistryIO.SetRegValue(Key, "Timeout", "30", RegistryValueKind.DWord);

        Assert.Equal("RennoLor", RegistryIO.GetRegValue(Key, "Theme"));
        Assert.Equal(30, RegistryIO.GetRegValue(Key, "Timeout"));
        Assert.True(RegistryIO.IsNameExists(Key, "Theme"));
        Assert.True(RegistryIO.IsKeyExists(Key));
        Assert.True(RegistryIO.IsKeyExists(HKCU, Sub));

        RegistryIO.DeleteValue(HKCU, Sub, "Theme");
        // Deleting a value that is already gone does not throw as long as its key exists; a
        // missing key throws instead.
        RegistryIO.DeleteValue(HKCU, Sub, "Theme");

        Assert.False(RegistryIO.IsNameExists(Key, "Theme"));
        // A missing value reads as null.
        Assert.Null(RegistryIO.GetRegValue(Key, "Theme"));
    }

    [Fact]
    public void KeysAreCreatedListedAndWalked()
    {
        RegistryIO.SetRegValue(Key, "Theme", "RennoLor");
        // CreateKey returns an open key, which is closed at once here, and creates one child under
        // an existing parent.
        RegistryIO.CreateKey(HKCU, Sub, "Clock").Close();
        RegistryIO.CreateKey(HKCU, Sub + @"\Clock", "Face").Close();
        RegistryIO.CreateKey(HKCU, Sub, "Date").Close();

        // Names are brought to lower case with backslashes before the comparison, so case and
        // separator style do not affect the result.
        List<string> children = RegistryIO.LGetSubKeys(HKCU, Sub).ConvertAll(k => k.ToLowerInvariant().Replace('/', '\\'));
        children.Sort();
        List<string> all = RegistryIO.RecurseKeys(HKCU, Sub).ConvertAll(k => k.ToLowerInvariant().Replace('/', '\\'));
        all.Sort();

        string sub = Sub.ToLowerInvariant();
        // LGetSubKeys gives only the direct children, as paths from the root, while RecurseKeys
        // walks every level, so Clock\Face appears only in the second list.
        Assert.Equal(new[] { sub + @"\clock", sub + @"\date" }, children);
        Assert.Equal(2, RegistryIO.GetSubKeys(HKCU, Sub).Count);
        Assert.Equal(new[] { sub + @"\clock", sub + @"\clock\face", sub + @"\date" }, all);
        Assert.NotNull(RegistryIO.OpenKey(HKCU, Sub + @"\Clock\Face"));
    }

    [Fact]
    public void MissingKeysAreReportedOrRefused()
    {
        Assert.Null(RegistryIO.OpenKey(HKCU, Sub + @"\Missing"));
        Assert.False(RegistryIO.IsKeyExists(HKCU, Sub + @"\Missing"));
        Assert.False(RegistryIO.IsNameExists(Key + @"\Missing", "Theme"));
        // The abbreviated HKLM root reports false here; only full root names are shown working.
        Assert.False(RegistryIO.IsKeyExists(@"HKLM\Software"));
        // Creating under, deleting from or listing a missing key throws a plain Exception, whereas
        // RecurseKeys gives an empty list.
        Assert.Throws<Exception>(() => RegistryIO.CreateKey(HKCU, Sub + @"\Missing", "Child"));
        Assert.Throws<Exception>(() => RegistryIO.DeleteValue(HKCU, Sub + @"\Missing", "Theme"));
        Assert.Throws<Exception>(() => RegistryIO.GetSubKeys(HKCU, Sub + @"\Missing"));
        Assert.Empty(RegistryIO.RecurseKeys(HKCU, Sub + @"\Missing"));
    }
}
