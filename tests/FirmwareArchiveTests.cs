/*
 * Round-trips firmware archives through BaseFirmwareArchive in a fresh temporary folder per test.
 * WriteArchive builds one with Create, property setters, AddFirmwareFile and RemoveFirmwareFile,
 * then Close, and a second instance reads it back with Open and extracts it. Errors drains the
 * archive's NextError queue, so each call returns only codes queued since the last one. Other
 * tests corrupt or re-edit the written bytes, use the wrong XmlCryptoKey, misuse the call order or
 * give malformed versions, and check both the boolean results and the exact error codes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Ion.FirmwareUpdate;
using Xunit;
using Code = Ion.FirmwareUpdate.BaseFirmwareArchive.FirmwareInstallCode;

namespace Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so each test gets its
    /// own randomly named folder, deleted with all its contents.
    /// </summary>
    public class FirmwareArchiveTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "fw-" + Guid.NewGuid().ToString("N"));
        private readonly string archivePath;

        public FirmwareArchiveTests()
        {
            Directory.CreateDirectory(folder);
            archivePath = Path.Combine(folder, "firmware.fwa");
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string MakeFile(string name, int size, int seed)
        {
            // A fixed seed gives the first half the same random bytes on every run. The second
            // half repeats 0 to 6, so for app.bin, at 40000 bytes, bytes 20000 to 39999 compress
            // well and the test can expect CompressedSize below Size.
            var data = new byte[size];
            new Random(seed).NextBytes(data);
            // Repeated runs give Deflate something to compress.
            for (var i = size / 2; i < size; i++)
                data[i] = (byte)(i % 7);
            var path = Path.Combine(folder, name);
            File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>Shows the board and other compatibility lists, which are protected.</summary>
        private class ArchiveView : BaseFirmwareArchive
        {
            /// <summary>
            /// Formats each board as name, min, dash, max; unset versions concatenate to nothing,
            /// which yields the "MainBoard -" expected in the board-clearing test.
            /// </summary>
            public string[] Boards => CompatibleBoards.Select(board => board.BoardName + " " + board.MinBoardVersion + "-" + board.MaxBoardVersion).ToArray();
            public Tuple<string, string>[] Others => OtherCompatibility.ToArray();
        }

        private static Code[] Errors(BaseFirmwareArchive archive)
        {
            var codes = new System.Collections.Generic.List<Code>();
            // Reads NextError until it returns null, which leaves the queue empty, so a later call
            // returns only the codes queued since.
            for (var error = archive.NextError; error != null; error = archive.NextError)
                codes.Add(error.Code);
            return codes.ToArray();
        }

        /// <summary>Writes an archive of three files, one replaced and one removed again; configure sets the rest.</summary>
        private void WriteArchive(string key, Action<BaseFirmwareArchive> configure = null)
        {
            var archive = new BaseFirmwareArchive();
            archive.XmlCryptoKey = key;
            Assert.True(archive.Create(archivePath));
            archive.FirmwareVersion = "2.1.0.7";
            configure?.Invoke(archive);
            Assert.True(archive.AddFirmwareFile(MakeFile("app.bin", 40000, 1), "bin/app.bin", BaseFirmwareArchive.FileStorageMethod.Best));
            // The same install path is added twice: the later conf.xml replaces first.xml, so the
            // manifest keeps three entries and extraction yields conf.xml's bytes. With no method
            // argument, the file is expected back as Compress.
            Assert.True(archive.AddFirmwareFile(MakeFile("first.xml", 20, 5), "etc/conf/conf.xml"));
            Assert.True(archive.AddFirmwareFile(MakeFile("conf.xml", 3000, 2), "etc/conf/conf.xml"));
            // Passing false stores raw.img uncompressed, so it reads back as Store with
            // CompressedSize equal to Size.
            Assert.True(archive.AddFirmwareFile(MakeFile("raw.img", 5000, 3), "raw.img", false));
            Assert.True(archive.AddFirmwareFile(MakeFile("old.bin", 10, 4), "bin/old.bin"));
            // Removed right after being added, so bin/old.bin is neither in the manifest nor
            // extracted.
            Assert.True(archive.RemoveFirmwareFile("bin/old.bin"));
            archive.Close();
            Assert.Empty(Errors(archive));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("device secret")]
        public void ArchiveReadsBackWhatWasWrittenAndExtractsTheSameBytes(string key)
        {
            // Starts one second early; the range check accepts a creation time from then until
            // reading ends.
            var before = DateTime.UtcNow.AddSeconds(-1);
            WriteArchive(key, archive =>
            {
                archive.CompatibleFirmwareMinVersion = "2.0.0.0";
                archive.CompatibleFirmwareMaxVersion = "2.1.0.6 beta";
                archive.CompatibleProductName = "Gateway";
                archive.CompatibleProductMinVersion = "1.0.0.0";
                archive.CompatibleProductMaxVersion = "3.0.0.0";
                archive.CompatibleBoardName = "MainBoard";
                archive.CompatibleBoardMinVersion = "1.0.0.0";
                archive.CompatibleBoardMaxVersion = "1.9.0.0";
                archive.AddAdditionalBoardCompatibility("SpareBoard", "2.0.0.0", "2.5.0.0");
                archive.AddOtherCompatibilityInfo("Region", "EU");
            });

            var read = new ArchiveView();
            read.XmlCryptoKey = key;
            // The message argument is evaluated before Assert.True runs, so Errors drains the
            // queue even when Open succeeds.
            Assert.True(read.Open(archivePath), string.Join(", ", Errors(read)));
            Assert.True(read.IsValid);
            Assert.Equal(1u, read.FormatVersion);
            Assert.Equal("firmware.fwa", read.OriginalName);
            Assert.InRange(read.CreationDataTime.ToUniversalTime(), before, DateTime.UtcNow);
            Assert.Equal("2.1.0.7", read.FirmwareVersion);
            Assert.Equal("2.0.0.0", read.CompatibleFirmwareMinVersion);
            Assert.Equal("2.1.0.6 beta", read.CompatibleFirmwareMaxVersion);
            Assert.Equal("Gateway", read.CompatibleProductName);
            Assert.Equal("1.0.0.0", read.CompatibleProductMinVersion);
            Assert.Equal("3.0.0.0", read.CompatibleProductMaxVersion);
            Assert.Equal("MainBoard", read.CompatibleBoardName);
            Assert.Equal("1.0.0.0", read.CompatibleBoardMinVersion);
            Assert.Equal("1.9.0.0", read.CompatibleBoardMaxVersion);
            Assert.Equal(new[] { "MainBoard 1.0.0.0-1.9.0.0", "SpareBoard 2.0.0.0-2.5.0.0" }, read.Boards);
            Assert.Equal(new[] { Tuple.Create("Region", "EU") }, read.Others);
            Assert.True(read.IsFirmwareCompatible);
            Assert.Equal(3u, read.FirmwareFileCount);
            var manifest = read.FirmwareManifest;
            Assert.Equal(new[] { "bin/app.bin", "etc/conf/conf.xml", "raw.img" }, manifest.Select(entry => entry.InstallPath).ToArray());
            Assert.Equal(new[] { BaseFirmwareArchive.FileStorageMethod.Best, BaseFirmwareArchive.FileStorageMethod.Compress, BaseFirmwareArchive.FileStorageMethod.Store },
                manifest.Select(entry => entry.StorageMethod).ToArray());
            Assert.True(manifest[0].CompressedSize < manifest[0].Size);
            Assert.Equal(manifest[2].Size, manifest[2].CompressedSize);

            var target = Path.Combine(folder, "out");
            Assert.True(read.ExtractFirmware(target));
            Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "app.bin")), File.ReadAllBytes(Path.Combine(target, "bin", "app.bin")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "conf.xml")), File.ReadAllBytes(Path.Combine(target, "etc", "conf", "conf.xml")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "raw.img")), File.ReadAllBytes(Path.Combine(target, "raw.img")));
            Assert.False(File.Exists(Path.Combine(target, "bin", "old.bin")));
            var one = new MemoryStream();
            Assert.True(read.ExtractFile(one, "raw.img"));
            Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "raw.img")), one.ToArray());
            read.Close();
        }

        [Fact]
        public void AdditionalBoardsAreClearedAndThePrimaryStays()
        {
            var archive = new BaseFirmwareArchive();
            Assert.True(archive.Create(archivePath));
            archive.CompatibleBoardName = "MainBoard";
            archive.AddAdditionalBoardCompatibility("SpareBoard", "2.0.0.0", "2.5.0.0");
            archive.ClearAdditionalBoardCompatibility();
            archive.Close();

            var read = new ArchiveView();
            Assert.True(read.Open(archivePath));
            Assert.Equal(new[] { "MainBoard -" }, read.Boards);
            // No FirmwareVersion was set, yet the check still passes, unlike the malformed version
            // in the last test.
            Assert.True(read.IsFirmwareCompatible);
        }

        [Fact]
        public void DamagedFileDataIsRefusedOnExtract()
        {
            WriteArchive(null);
            var bytes = File.ReadAllBytes(archivePath);
            // The test relies on byte 100 lying in stored file data: Open still succeeds, only
            // extraction finds the damage, and IsValid is false after that.
            bytes[100] ^= 0xFF;
            File.WriteAllBytes(archivePath, bytes);

            var read = new BaseFirmwareArchive();
            Assert.True(read.Open(archivePath));
            Assert.False(read.ExtractFirmware(Path.Combine(folder, "out")));
            Assert.False(read.IsValid);
            Assert.Equal(new[] { Code.ValidationFileDamaged }, Errors(read));
        }

        [Fact]
        public void EditedDescriptionIsRefused()
        {
            WriteArchive(null);
            // ISO-8859-1 maps each byte to one char and back, so a string Replace changes only the
            // matched bytes. With no key, the description's quoted values appear as plain text,
            // and changing one breaks the signature.
            var text = Encoding.GetEncoding("ISO-8859-1");
            File.WriteAllBytes(archivePath, text.GetBytes(text.GetString(File.ReadAllBytes(archivePath)).Replace("\"2.1.0.7\"", "\"2.1.0.8\"")));

            var read = new BaseFirmwareArchive();
            Assert.False(read.Open(archivePath));
            Assert.False(read.IsValid);
            Assert.Equal(new[] { Code.ValidationSignatureError }, Errors(read));

            // This edit is applied to the already edited file. Contains, not Equal, is used
            // because the version edit is still present and other codes may be queued alongside
            // the XML error.
            File.WriteAllBytes(archivePath, text.GetBytes(text.GetString(File.ReadAllBytes(archivePath)).Replace("\"Store\"", "\"Stork\"")));
            Assert.False(read.Open(archivePath));
            Assert.Contains(Code.ValidationXmlError, Errors(read));
        }

        [Fact]
        public void DescriptionReadsOnlyWithItsKey()
        {
            WriteArchive("device secret");

            // A wrong key and no key both give ValidationFwDescReadError and nothing else.
            foreach (var key in new[] { "other secret", null })
            {
                var read = new BaseFirmwareArchive();
                read.XmlCryptoKey = key;
                Assert.False(read.Open(archivePath));
                Assert.False(read.IsValid);
                Assert.Equal(new[] { Code.ValidationFwDescReadError }, Errors(read));
            }
        }

        [Fact]
        public void MisusedArchiveQueuesItsErrorCodes()
        {
            var archive = new BaseFirmwareArchive();
            Assert.False(archive.Create(""));
            Assert.False(archive.Open(Path.Combine(folder, "missing.fwa")));
            Assert.False(archive.Create(Path.Combine(folder, "no", "such", "folder.fwa")));
            Assert.False(archive.ExtractFirmware(folder));
            Assert.True(archive.Create(archivePath));
            Assert.False(archive.Create(archivePath));
            Assert.False(archive.AddFirmwareFile(Path.Combine(folder, "missing.bin"), "missing.bin"));
            // An archive made with Create still reports ValidationArchiveNotOpen here, so
            // extraction needs an archive opened with Open.
            Assert.False(archive.ExtractFile(new MemoryStream(), "missing.bin"));
            archive.Close();

            // One code per failed call, in call order; the successful Create and Close add none.
            Assert.Equal(new[] { Code.ValidationArchivePathError, Code.ValidationArchiveOpenError, Code.ValidationArchiveCreationError,
                Code.ValidationArchiveNotOpen, Code.ValidationArchiveAlreadyOpen, Code.ValidationArchiveAddFileError, Code.ValidationArchiveNotOpen },
                Errors(archive));
            Assert.Null(archive.NextError);
        }

        [Fact]
        public void VersionsMustHaveFourNumbersAndOrderedBounds()
        {
            var archive = new BaseFirmwareArchive();
            archive.FirmwareVersion = "2.1";
            Assert.False(archive.IsFirmwareCompatible);
            // Reading IsFirmwareCompatible queues the code, because "2.1" has two numbers where
            // four are needed.
            Assert.Equal(new[] { Code.ValidationFwVersionError }, Errors(archive));

            archive.FirmwareVersion = "2.1.0.0";
            archive.CompatibleProductMinVersion = "3.0.0.0";
            archive.CompatibleProductMaxVersion = "2.0.0.0";
            archive.AddAdditionalBoardCompatibility("Board", "1.x.0.0", null);
            Assert.False(archive.IsFirmwareCompatible);
            // With a valid FirmwareVersion, the remaining faults are the reversed product bounds
            // and the non-numeric board minimum; the test expects exactly these two codes, in this
            // order.
            Assert.Equal(new[] { Code.ValidationFwVersionError, Code.ValidationBoardVersionError }, Errors(archive));
        }
    }
}
