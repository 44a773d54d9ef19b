/*
 * Prunes a root directory's immediate subdirectories by count. They are ranked newest first by
 * last write time; the first retentionDays are kept and reported, and every older one is deleted
 * recursively. Returns a log of steps and errors plus lists of kept and deleted paths, each
 * relative to the root and followed by reportNewline. Exceptions do not escape: a failed delete is
 * logged and the remaining deletes continue. Any other failure, such as a missing root, ends the
 * run with its message appended to the log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Altelor.Core.Functions
{
    public static class FileDirectoryFunctions
    {
        public static (string infoLog, string directoriesFound, string directoriesDeleted) DirectoryRetention(string directoryRootPath, int retentionDays, string logIndentation, string reportNewline)
        {
            var infoLog = string.Empty;
            var directoriesFound = string.Empty;
            var directoriesDeleted = string.Empty;

            infoLog = $"Check Directories to delete..." + Environment.NewLine;

            try
            {
                var directory = new DirectoryInfo(directoryRootPath);

                // Get all directorties in the root path directory
                var currentDirs = directory.EnumerateDirectories().OrderByDescending(d => d.LastWriteTime).Select(d => d.FullName).ToList();

                //Check if we have found any Directories
                if (currentDirs != null && currentDirs.Count > 0)
                {
                    infoLog += $"{logIndentation}Directories found {currentDirs.Count}" + Environment.NewLine;

                    // retentionDays is a count of directories, not an age. With 10 subdirectories
                    // and retentionDays 7, the 7 newest are listed as found and the 3 oldest are
                    // deleted; with 0, none are listed and all are deleted.
                    int dirFoundTotal = (currentDirs.Count > retentionDays) ? retentionDays : currentDirs.Count;

                    //Report found directories that are within the retention schedule
                    for (int i = 0; i < dirFoundTotal; i++)
                    {
                        // Replace removes the root path text, so the report shows each path
                        // relative to the root.
                        directoriesFound += $"{currentDirs[i].Replace(directoryRootPath, string.Empty)}{reportNewline}";
                    }

                }

                //Check if the Directories found to see if we are in violation of the retention
                if (currentDirs != null && currentDirs.Count > 0 && (currentDirs.Count > retentionDays))
                {
                    var dirsToDelete = new List<string>();
                    for (int i = retentionDays; i < currentDirs.Count; i++)
                    {
                        dirsToDelete.Add(currentDirs[i]);
                    }

                    if (dirsToDelete != null && dirsToDelete.Count > 0)
                    {

                        infoLog += $"{logIndentation}Directories to delete {dirsToDelete.Count}" + Environment.NewLine;

                        foreach (var d in dirsToDelete)
                        {
                            infoLog += $"{logIndentation}Deleting {d}" + Environment.NewLine;
                            try
                            {
                                // Only directories deleted without error are added to
                                // directoriesDeleted, so that list can be shorter than the delete
                                // count in the log.
                                Directory.Delete(d, true);
                                directoriesDeleted += $"{d.Replace(directoryRootPath, string.Empty)}{reportNewline}";
                            }
                            catch (Exception ex)
                            {
                                infoLog += $"{logIndentation}{ex.Message}" + Environment.NewLine;
                            }
                        }
                    }
                    else
                    {
                        infoLog += $"{logIndentation}Nothing to delete(2)" + Environment.NewLine;
                    }
                }
                else
                {
                    infoLog += $"{logIndentation}Nothing to delete(1)" + Environment.NewLine;
                }
            }
            catch (Exception ex)
            {
                infoLog += ex.Message + Environment.NewLine;
            }

            return (infoLog, directoriesFound, directoriesDeleted);
        }
    }
}
