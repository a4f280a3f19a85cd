/*
 * Packs every file under a folder into one archive, installs that archive, then prints packing
 * errors, the install result, the progress file and the log. The exit code is 2 for bad arguments
 * or a missing folder, 0 when Install returns true, and 1 otherwise.
 */
using System;
using System.IO;
using Ion.FirmwareUpdate;

namespace FirmwareExample
{
    /// <summary>
    /// Packs the files of a folder into firmware.fwa with the version given, installs it on the
    /// device with FirmwareWinInstaller and install.log, and prints the result and the log:
    /// FirmwareExample.exe FOLDER VERSION
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: FirmwareExample.exe FOLDER VERSION");
                return 2;
            }

            // A full path makes the prefix each entry name strips match the full paths that
            // GetFiles returns.
            var folder = Path.GetFullPath(args[0]);
            if (!Directory.Exists(folder))
            {
                Console.WriteLine("FOLDER does not exist: " + folder);
                return 2;
            }
            var archive = new BaseFirmwareArchive();
            archive.Create("firmware.fwa");
            archive.FirmwareVersion = args[1];
            foreach (var file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
                archive.AddFirmwareFile(file, file.Substring(folder.Length + 1).Replace(Path.DirectorySeparatorChar, '/'));
            archive.Close();
            // NextError is read repeatedly until it returns null, and each error is printed.
            for (var error = archive.NextError; error != null; error = archive.NextError)
                Console.WriteLine("Packing: " + error);

            var installer = new FirmwareWinInstaller(new IonFwUpdateService.Logger("install.log"));
            var installed = installer.Install("firmware.fwa");
            Console.WriteLine("Installed: " + installed);
            Console.WriteLine("Progress: " + File.ReadAllText(FirmwareWinInstaller.FwUpdateTempPath + FirmwareWinInstaller.ProgressFileName));
            Console.Write(File.ReadAllText("install.log"));
            return installed ? 0 : 1;
        }
    }
}
