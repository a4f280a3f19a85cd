using System;
using System.IO;
using System.Text;
using Ion.FirmwareUpdate;
using Microsoft.Win32;
using Xunit;
using Code = Ion.FirmwareUpdate.BaseFirmwareArchive.FirmwareInstallCode;

namespace Tests
{
    /// <summary>
    /// The device is the current directory, where the installer's paths are plain names, and the
    /// registry key SOFTWARE\IonDevice.
    /// </summary>
    public class FirmwareInstallerTests : IDisposable
    {
        private const string DeviceKey = @"SOFTWARE\IonDevice";
        /// <summary>
        /// The name is unique per instance, and xUnit creates a new instance for each test, so
        /// every test starts with its own empty folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the directory from
        /// before the constructor changes it, and Dispose can put it back.
        /// </summary>
        private readonly string previousDirectory = Environment.CurrentDirectory;

        public FirmwareInstallerTests()
        {
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            Registry.LocalMachine.DeleteSubKeyTree(DeviceKey, false);
            using (var device = Registry.LocalMachine.CreateSubKey(DeviceKey))
            {
                device.SetValue("ProductName", "Gateway");
                device.SetValue("ProductVersion", "2.0.0.0");
                device.SetValue("FirmwareVersion", "1.0.0.0");
                device.SetValue("BoardName", "MainBoard");
                device.SetValue("BoardVersion", "1.5.0.0");
            }
        }

        public void Dispose()
        {
            // The folder is left before it is deleted, since until this line it is still the
            // process's current directory.
            Environment.CurrentDirectory = previousDirectory;
            Directory.Delete(folder, true);
            Registry.LocalMachine.DeleteSubKeyTree(DeviceKey, false);
        }

        /// <summary>
        /// Reads one device value back as a string. OpenSubKey returns null for a missing key, so
        /// this throws if the key was removed.
        /// </summary>
        private static string DeviceValue(string name)
        {
            using (var device = Registry.LocalMachine.OpenSubKey(DeviceKey))
                return (string)device.GetValue(name);
        }

        /// <summary>An archive of version 1.1.0.0 holding one file; configure sets its compatibility.</summary>
        private static string MakeArchive(Action<BaseFirmwareArchive> configure)
        {
            // The payload is written into the current directory, so the archive takes it by its
            // plain name and stores it under the entry path config/app.cfg.
            File.WriteAllText("app.cfg", "setting=1");
            var archive = new BaseFirmwareArchive();
            Assert.True(archive.Create("firmware.fwa"));
            archive.FirmwareVersion = "1.1.0.0";
            archive.AddFirmwareFile("app.cfg", "config/app.cfg");
            // configure runs after the version and file are set but before Close, so the
            // compatibility settings and extra files it adds become part of the archive.
            configure(archive);
            archive.Close();
            return "firmware.fwa";
        }

        /// <summary>
        /// Opens the archive without a logger. Only when it is reported incompatible does this
        /// drain NextError until it returns null, so a compatible archive yields an empty array.
        /// </summary>
        private static Code[] CompatibilityErrors(string archivePath)
        {
            var installer = new FirmwareWinInstaller(null);
            Assert.True(installer.Open(archivePath));
            var codes = new System.Collections.Generic.List<Code>();
            if (!installer.IsFirmwareCompatible)
                for (var error = installer.NextError; error != null; error = installer.NextError)
                    codes.Add(error.Code);
            installer.Close();
            return codes.ToArray();
        }

        [Fact]
        public void InstallPutsTheFilesOnTheDeviceAndRecordsTheVersion()
        {
            // The file is built in two writes: the UTF-8 preamble first, then text appended
            // without one, so it holds exactly one byte order mark followed by a non-ASCII é.
            File.WriteAllBytes("script.txt", Encoding.UTF8.GetPreamble());
            File.AppendAllText("script.txt", "copy caf\u00e9\r\nreboot\r\n", new UTF8Encoding(false));
            var archivePath = MakeArchive(archive => archive.AddFirmwareFile("script.txt", FirmwareWinInstaller.InstallScriptName));

            var installer = new FirmwareWinInstaller(new IonFwUpdateService.Logger("install.log"));
            Assert.True(installer.Install(archivePath));

            // Entry paths written with '/' land under BasePath with '\' separators.
            Assert.Equal("setting=1", File.ReadAllText(FirmwareWinInstaller.BasePath + "config\\app.cfg"));
            // The installed script has no byte order mark, and the é, which ASCII cannot hold,
            // arrives as '?'. The installer therefore writes this file as ASCII text rather than
            // copying its bytes.
            Assert.Equal(Encoding.ASCII.GetBytes("copy caf?\r\nreboot\r\n"), File.ReadAllBytes(FirmwareWinInstaller.BasePath + FirmwareWinInstaller.InstallScriptName));
            // The progress file holds the last code as its integer value written as text.
            Assert.Equal(((int)Code.UpdateSuccess).ToString(), File.ReadAllText(FirmwareWinInstaller.FwUpdateTempPath + FirmwareWinInstaller.ProgressFileName));
            Assert.Equal("1.1.0.0", DeviceValue("FirmwareVersion"));
            // Each step is matched by its enum name, which is what ToString gives.
            var log = File.ReadAllText("install.log");
            foreach (var step in new[] { Code.ValidationStarted, Code.ValidationComplete, Code.FileCopyStarted, Code.FileCopyComplete, Code.UpdateSuccess })
                Assert.Contains(step.ToString(), log);

            // The device runs 1.1.0.0 now: the same archive is refused.
            Assert.False(new FirmwareWinInstaller(new IonFwUpdateService.Logger("install.log")).Install(archivePath));
            // The refused install overwrites the progress file and appends to the same log.
            Assert.Equal(((int)Code.ValidationFwVersionNew).ToString(), File.ReadAllText(FirmwareWinInstaller.FwUpdateTempPath + FirmwareWinInstaller.ProgressFileName));
            Assert.Contains("-226", File.ReadAllText("install.log"));
        }

        [Fact]
        public void DeviceBoardMustBeListedWithItsVersionInBounds()
        {
            // The firmware bounds exclude the device's 1.0.0.0 but are ignored once boards are listed.
            Action<BaseFirmwareArchive> firmwareBounds = archive => archive.CompatibleFirmwareMinVersion = "1.0.0.1";
            Assert.Empty(CompatibilityErrors(MakeArchive(archive => { firmwareBounds(archive); archive.AddAdditionalBoardCompatibility("MainBoard", "1.0.0.0", "2.0.0.0"); })));
            // A list that lacks the device's board gives only the name error.
            Assert.Equal(new[] { Code.ValidationBoardNameSupport },
                CompatibilityErrors(MakeArchive(archive => archive.AddAdditionalBoardCompatibility("OtherBoard", null, null))));
            Assert.Equal(new[] { Code.ValidationBoardVersionMin },
                CompatibilityErrors(MakeArchive(archive => archive.AddAdditionalBoardCompatibility("MainBoard", "1.6.0.0", null))));
            Assert.Equal(new[] { Code.ValidationBoardVersionMax },
                CompatibilityErrors(MakeArchive(archive => archive.AddAdditionalBoardCompatibility("MainBoard", null, "1.4.9.9"))));
        }

        [Fact]
        public void ProductAndFirmwareBoundsApplyWithoutBoards()
        {
            Assert.Equal(new[] { Code.ValidationFwVersionMin }, CompatibilityErrors(MakeArchive(archive => archive.CompatibleFirmwareMinVersion = "1.0.0.1")));
            Assert.Equal(new[] { Code.ValidationFwVersionMax }, CompatibilityErrors(MakeArchive(archive => archive.CompatibleProductMaxVersion = "1.9.0.0")));
            // A product name other than Gateway is reported as ValidationFwValidationError.
            Assert.Equal(new[] { Code.ValidationFwValidationError }, CompatibilityErrors(MakeArchive(archive => archive.CompatibleProductName = "Camera")));
            Assert.Empty(CompatibilityErrors(MakeArchive(archive => { archive.CompatibleFirmwareMaxVersion = "1.0.0.0"; archive.CompatibleProductName = "Gateway"; })));
        }

        [Fact]
        public void PartitionImageOverwritesTheDeviceAndErasesTheRestOnRequest()
        {
            File.WriteAllBytes("image.bin", new byte[] { 1, 2, 3 });
            // The target is given to the installer as disk/part1 and maps under BasePath with a
            // '\' separator.
            var device = FirmwareWinInstaller.BasePath + "disk\\part1";
            var installer = new FirmwareWinInstaller(null);

            File.WriteAllBytes(device, new byte[] { 9, 9, 9, 9, 9 });
            // Without erasing, the 3-byte image overwrites only the first three of five bytes,
            // leaving 9, 9 at the end. With erase set, those two bytes become 0, and the file
            // keeps its length of 5.
            installer.InstallPartitionImage("image.bin", "disk/part1", false);
            Assert.Equal(new byte[] { 1, 2, 3, 9, 9 }, File.ReadAllBytes(device));

            File.WriteAllBytes(device, new byte[] { 9, 9, 9, 9, 9 });
            installer.InstallPartitionImage("image.bin", "disk/part1", true);
            Assert.Equal(new byte[] { 1, 2, 3, 0, 0 }, File.ReadAllBytes(device));
        }
    }
}
