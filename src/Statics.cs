/*
 * Static helpers that turn dropped paths into source-to-destination pairs for synchronisation.
 * SeparateFoldersAndFiles sorts dropped paths by what exists on disk, and the two Map methods then
 * pair sources with destinations that share the same last folder or file name. Any source or
 * destination left without a partner gets a counterpart path built under a common root. That root
 * comes from GetCommonRootForSources or GetCommonRootForDestination, which compare paths character
 * by character through GetMatchingString. The methods share no state, and the class keeps no data
 * of its own apart from the public Synchronisations field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace QuickSync
{
    public class Statics
    {
        /// <summary>
        /// Shared static slot that other code can reach through the class; nothing in this class
        /// reads or assigns it.
        /// </summary>
        public static Synchronisations Synchronisations;

        public enum Answer
        {
            Yes,
            Ask,
            No
        }

        /// <summary>
        /// Picks which recorded run GetMatchingString returns: First is the earliest run found,
        /// Last is the run starting furthest into the first string, and Longest is the run with the
        /// most characters.
        /// </summary>
        public enum Matching
        {
            First,
            Last,
            Longest
        }

        #region Filters

        /// <summary>
        /// Removes one trailing backslash, if present, so that "C:\Work\Docs\" and "C:\Work\Docs"
        /// compare as equal in the mapping code.
        /// </summary>
        public static string FilterOutBackSlashEnd(string _data)
        {
            if (_data.EndsWith("\\"))
            {
                return _data.Substring(0, _data.Length - 1);
            }
            return _data;
        }

        /// <summary>
        /// Makes sure a root ends in exactly one backslash before a file or folder name is appended
        /// to it; a root that already has one is returned as is.
        /// </summary>
        public static string AppendBackslash(string commonRootForSources)
        {
            if (!commonRootForSources.EndsWith("\\"))
            {
                return commonRootForSources + "\\";
            }
            return commonRootForSources;
        }

        /// <summary>
        /// Returns the text after the last backslash, for example "Docs" from "C:\Work\Docs". A
        /// path ending in a backslash gives an empty string, and a path with no backslash is
        /// returned whole.
        /// </summary>
        public static string FilterGetLastFolderOrFileName(string source)
        {
            return source.Substring(source.LastIndexOf("\\") + 1);
        }

        #endregion

        #region Mapping

        /// <summary>
        /// Walks matchOne one character at a time and looks for that character in matchTwo,
        /// starting just after the previous hit, so consecutive hits form a run. A miss while a run
        /// is open records it as (start index in matchOne, length) and resets the search. For
        /// "D:\Backup\Docs" against "D:\Backup\Music", the first run is (0, 10), so First returns
        /// "D:\Backup\".
        /// </summary>
        public static string GetMatchingString(string matchOne, string matchTwo, Matching _matching)
        {
            // Starts at 0 rather than -1, so a hit on the first character opens a run at index 0
            // without ever being assigned.
            int matchIndex = 0;
            int nextStartIndexTwo = 0;
            int matchRow = 0;
            List<KeyValuePair<int, int>> results = new List<KeyValuePair<int, int>>(); //indexfoundForMatch, length
            //for each one letter
            for (int oneLetter = 0; oneLetter < matchOne.Length; oneLetter++)
            {
                //loop two 
                for (int twoLetter = nextStartIndexTwo; twoLetter < matchTwo.Length; twoLetter++)
                {
                    if (matchOne[oneLetter] == matchTwo[twoLetter])
                    {
                        // -1 marks that no run is open; the first hit after a reset fixes the
                        // run's start at the current matchOne index.
                        if (matchIndex == -1)
                        {
                            matchIndex = oneLetter;
                        }
                        // Later characters of matchOne are searched for only after this position,
                        // so each character of matchTwo counts toward at most one hit.
                        nextStartIndexTwo = twoLetter + 1;
                        matchRow = matchRow + 1;
                        break;
                    }
                    else
                    {
                        // Only an open run with at least one hit is recorded. In either branch the
                        // state resets, and the inner loop keeps scanning the rest of matchTwo for
                        // the same character.
                        if (matchIndex != -1 && nextStartIndexTwo != 0 && matchRow != 0)
                        {
                            results.Add(new KeyValuePair<int, int>(matchIndex, matchRow));
                            matchIndex = -1;
                            nextStartIndexTwo = 0;
                            matchRow = 0;
                        }
                        else
                        {
                            matchIndex = -1;
                            nextStartIndexTwo = 0;
                            matchRow = 0;
                        }
                    }
                }
            }
            // Records a run that was still open when matchOne ran out, which is how a match
            // reaching the end of the strings gets counted.
            if (matchIndex != -1 && nextStartIndexTwo != 0 && matchRow != 0)
            {
                results.Add(new KeyValuePair<int, int>(matchIndex, matchRow));
            }

            // The starting key of -1 lets Last accept any recorded run, since every recorded start
            // index is zero or more.
            KeyValuePair<int, int> returnValue = new KeyValuePair<int, int>(-1, 0);
            int biggestMatchingLength=0;
            switch (_matching)
            {
                case Matching.First:
                    {
                        // Requires that at least one run was recorded, because it reads the first
                        // entry directly.
                        returnValue = results[0];
                        biggestMatchingLength = results[0].Value;
                        break;
                    }
                case Matching.Last:
                    {
                        foreach (KeyValuePair<int, int> kvp in results)
                        {
                            // Uses a strict comparison, so when two runs start at the same index
                            // the earlier-recorded one is kept; Longest below settles equal
                            // lengths the same way.
                            if (kvp.Key > returnValue.Key)
                            {
                                returnValue = kvp;
                                biggestMatchingLength = kvp.Value;
                            }
                        }
                        break;
                    }
                case Matching.Longest:
                    {
                        foreach (KeyValuePair<int, int> kvp in results)
                        {
                            if (kvp.Value > biggestMatchingLength)
                            {
                                returnValue = kvp;
                                biggestMatchingLength = kvp.Value;
                            }
                        }
                        break;
                    }
            }
            // The chosen run's start and length are applied to matchOne, so the result is always a
            // piece of the first string.
            return matchOne.Substring(returnValue.Key, biggestMatchingLength);
        }

       
        /// <summary>
        /// Reads the dropped FileDrop paths as a string array and reports whether more than one
        /// item was dropped.
        /// </summary>
        public static bool IsDroppedDataLengthGreaterThatOne(DragEventArgs e)
        {
            if ((e.Data.GetData(DataFormats.FileDrop) as string[]).Length > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares the destination path of every later pair with that of the first pair and counts
        /// how often each distinct common piece appears. The most frequent piece is returned, and
        /// equal counts go to the piece seen first. With a single pair there is nothing to compare,
        /// so the parent folder of the first destination is returned instead.
        /// </summary>
        public static string GetCommonRootForDestination(List<KeyValuePair<string, string>> sources)
        {
            List<string> Unique = new List<string>();
            List<int> Count = new List<int>();
            string firstStringFromThisList = null;
            foreach (KeyValuePair<string, string> folderToSend in sources)
            {
                if (firstStringFromThisList == null)
                {
                    firstStringFromThisList = folderToSend.Value;
                }
                else
                {
                    string Match = Statics.GetMatchingString(firstStringFromThisList, folderToSend.Value, Statics.Matching.First);
                    // Pieces of zero or one character are skipped, so a shared drive letter alone,
                    // or no match at all, does not count as a root.
                    if (Match.Length == 0 || Match.Length == 1)
                    {
                        continue;
                    }
                    bool found = false;
                    for (int i = 0; i < Unique.Count; i++)
                    {
                        if (Unique[i] == Match)
                        {
                            Count[i] = Count[i] + 1;
                            found = true;
                            break;
                        }
                    }
                    if (found == false)
                    {
                        Unique.Add(Match);
                        Count.Add(1);
                    }
                }
            }
            int highestCountFromThisList = -1;
            string biggestMatchFromThisList = null;
            for (int i = 0; i < Unique.Count; i++)
            {
                if (Count[i] > highestCountFromThisList)
                {
                    highestCountFromThisList = Count[i];
                    biggestMatchFromThisList = Unique[i];
                }
            }
            // Fallback when no usable piece was found: one trailing backslash is removed, then
            // everything before the last backslash is kept, so "D:\Backup\Docs\" becomes
            // "D:\Backup".
            if (Unique.Count == 0)
            {
                firstStringFromThisList = firstStringFromThisList.EndsWith("\\") ? firstStringFromThisList.Substring(0, firstStringFromThisList.Length - 1) : firstStringFromThisList;
                biggestMatchFromThisList = firstStringFromThisList.Substring(0, firstStringFromThisList.LastIndexOf("\\"));
            }
            return biggestMatchFromThisList;
        }


        /// <summary>
        /// Returns true only for an existing file; a folder path or a missing path both give false.
        /// </summary>
        public static bool IsFile(string _path)
        {
            if (File.Exists(_path))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works the same way as GetCommonRootForDestination but on the source paths (the keys),
        /// including the parent-folder fallback when only one pair is given or no piece longer than
        /// one character is shared.
        /// </summary>
        public static string GetCommonRootForSources(List<KeyValuePair<string, string>> sources)
        {
            List<string> Unique = new List<string>();
            List<int> Count = new List<int>();
            string firstStringFromThisList = null;
            foreach (KeyValuePair<string, string> folderToSend in sources)
            {
                if (firstStringFromThisList == null)
                {
                    firstStringFromThisList = folderToSend.Key;
                }
                else
                {
                    string Match = Statics.GetMatchingString(firstStringFromThisList, folderToSend.Key, Statics.Matching.First);
                    if (Match.Length == 0 || Match.Length == 1)
                    {
                        continue;
                    }
                    bool found = false;
                    for (int i = 0; i < Unique.Count; i++)
                    {
                        if (Unique[i] == Match)
                        {
                            Count[i] = Count[i] + 1;
                            found = true;
                            break;
                        }
                    }
                    if (found == false)
                    {
                        Unique.Add(Match);
                        Count.Add(1);
                    }
                }
            }
            int highestCountFromThisList = -1;
            string biggestMatchFromThisList = null;
            for (int i = 0; i < Unique.Count; i++)
            {
                if (Count[i] > highestCountFromThisList)
                {
                    highestCountFromThisList = Count[i];
                    biggestMatchFromThisList = Unique[i];
                }
            }
            if (Unique.Count == 0)
            {
                firstStringFromThisList = firstStringFromThisList.EndsWith("\\") ? firstStringFromThisList.Substring(0, firstStringFromThisList.Length - 1) : firstStringFromThisList;
                biggestMatchFromThisList = firstStringFromThisList.Substring(0, firstStringFromThisList.LastIndexOf("\\"));
            }
            return biggestMatchFromThisList;
        }

        /// <summary>
        /// Takes the source's last segment together with its leading backslash, so "C:\Work\Docs"
        /// matches "D:\Backup\Docs" by "\Docs" but does not match "D:\Backup\MyDocs".
        /// </summary>
        public static bool SourceEndMatchesDestinationEnd(string source, string destination)
        {
            return destination.EndsWith(source.Substring(source.LastIndexOf("\\")));
        }

        /// <summary>
        /// Builds source-to-destination folder pairs from two dropped lists. A single folder on
        /// each side is paired directly, untrimmed. Otherwise folders are paired by last name, and
        /// each leftover gets a counterpart path under the other side's common root.
        /// </summary>
        public static List<KeyValuePair<string, string>> MapSyncronisationsDirectories(string[] _sourceDroppedDirectories, string[] _destinationDroppedDirectories)
        {
            List<KeyValuePair<string, string>> sources = new List<KeyValuePair<string, string>>();
            if (_sourceDroppedDirectories.Length == 1 && _destinationDroppedDirectories.Length == 1)
            {
                sources.Add(new KeyValuePair<string, string>(_sourceDroppedDirectories[0], _destinationDroppedDirectories[0]));
            }
            else
            {
                // Returns an empty list when either side is empty, because the fallback root pair
                // further down reads the first element of both arrays.
                if (_sourceDroppedDirectories.Length == 0 || _destinationDroppedDirectories.Length == 0)
                {
                    return sources;
                }                
                foreach (string source in _sourceDroppedDirectories)
                {
                    string _source = Statics.FilterOutBackSlashEnd(source);
                    foreach (string destination in _destinationDroppedDirectories)
                    {
                        string _destination = Statics.FilterOutBackSlashEnd(destination);
                        if (SourceEndMatchesDestinationEnd(_source, _destination))
                        {
                            sources.Add(new KeyValuePair<string, string>(_source, _destination));
                            // Each source takes the first destination whose name matches and stops
                            // looking, so a source is paired at most once; a destination can still
                            // be paired with several sources.
                            break;
                        }
                    }
                }
                List<string> _notMappedSources = new List<string>();
                List<string> _notMappedDestinations = new List<string>();
                foreach (string _source in _sourceDroppedDirectories)
                {
                    bool _containsMappedSource = false;
                    foreach (KeyValuePair<string, string> source in sources)
                    {
                        // Compares trimmed forms, because the mapped keys were stored after
                        // FilterOutBackSlashEnd; without trimming, a source dropped with a
                        // trailing backslash would be listed as unmapped as well.
                        if (source.Key == Statics.FilterOutBackSlashEnd(_source))
                        {
                            _containsMappedSource = true;
                            break;
                        }                        
                    }
                    if (!_containsMappedSource)
                    {
                        _notMappedSources.Add(_source);
                    }
                }

                foreach (string _destination in _destinationDroppedDirectories)
                {
                    bool _containsMappedDestination = false;
                    foreach (KeyValuePair<string, string> destination in sources)
                    {
                        if (destination.Value == Statics.FilterOutBackSlashEnd(_destination))
                        {
                            _containsMappedDestination = true;
                            break;
                        }
                    }
                    if (!_containsMappedDestination)
                    {
                        _notMappedDestinations.Add(_destination);
                    }
                }

                // When no name matched, the roots come from the first dropped source and destination.
                List<KeyValuePair<string, string>> _rootPairs = sources.Count > 0 ? sources : new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>(_sourceDroppedDirectories[0], _destinationDroppedDirectories[0]) };
                // Example: sources "C:\Work\Docs" and "C:\Work\Music" with destination
                // "D:\Backup\Docs" map only Docs. That single pair yields the parent-folder roots
                // "C:\Work" and "D:\Backup", so Music becomes paired with "D:\Backup\Music".
                string commonRootForSources = Statics.GetCommonRootForSources(_rootPairs);
                string commonRootForDestinations = Statics.GetCommonRootForDestination(_rootPairs);
                foreach (string notMappedSource in _notMappedSources)
                {
                    sources.Add(new KeyValuePair<string, string>(notMappedSource, Statics.AppendBackslash(commonRootForDestinations) + Statics.FilterGetLastFolderOrFileName(notMappedSource)));
                }
                foreach (string notMappedDestination in _notMappedDestinations)
                {
                    // A leftover destination gets a source path built from the sources' common
                    // root and the destination's own last name.
                    sources.Add(new KeyValuePair<string, string>(Statics.AppendBackslash(commonRootForSources) + Statics.FilterGetLastFolderOrFileName(notMappedDestination), notMappedDestination));
                }
            }
            return sources;
        }

        /// <summary>
        /// Same pairing as MapSyncronisationsDirectories, but for files and with no
        /// trailing-backslash trimming. Paths are compared exactly as dropped, and the last segment
        /// is the file name.
        /// </summary>
        public static List<KeyValuePair<string, string>> MapSyncronisationsFiles(string[] _sourceDroppedFiles, string[] _destinationDroppedFiles)
        {
            List<KeyValuePair<string, string>> sources = new List<KeyValuePair<string, string>>();
            if (_sourceDroppedFiles.Length == 1 && _destinationDroppedFiles.Length == 1)
            {
                sources.Add(new KeyValuePair<string, string>(_sourceDroppedFiles[0], _destinationDroppedFiles[0]));
            }
            else
            {
                // An empty side ends the mapping here, for the same reason as in the folder
                // version: the fallback root pair reads element zero of both arrays.
                if (_sourceDroppedFiles.Length == 0 || _destinationDroppedFiles.Length == 0)
                {
                    return sources;
                }
                foreach (string source in _sourceDroppedFiles)
                {                    
                    foreach (string destination in _destinationDroppedFiles)
                    {                        
                        if (SourceEndMatchesDestinationEnd(source, destination))
                        {
                            sources.Add(new KeyValuePair<string, string>(source, destination));
                            break;
                        }
                    }
                }
                List<string> _notMappedSources = new List<string>();
                List<string> _notMappedDestinations = new List<string>();
                foreach (string _source in _sourceDroppedFiles)
                {
                    bool _containsMappedSource = false;
                    foreach (KeyValuePair<string, string> source in sources)
                    {
                        if (source.Key == _source)
                        {
                            _containsMappedSource = true;
                            break;
                        }
                    }
                    if (!_containsMappedSource)
                    {
                        _notMappedSources.Add(_source);
                    }
                }

                foreach (string _destination in _destinationDroppedFiles)
                {
                    bool _containsMappedDestination = false;
                    foreach (KeyValuePair<string, string> destination in sources)
                    {
                        if (destination.Value == _destination)
                        {
                            _containsMappedDestination = true;
                            break;
                        }
                    }
                    if (!_containsMappedDestination)
                    {
                        _notMappedDestinations.Add(_destination);
                    }
                }

                // When no name matched, the roots come from the first dropped source and destination.
                List<KeyValuePair<string, string>> _rootPairs = sources.Count > 0 ? sources : new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>(_sourceDroppedFiles[0], _destinationDroppedFiles[0]) };
                // Roots come from the name-matched pairs, or from the first dropped source and
                // destination when none matched. With one pair, each root is the folder holding
                // that file.
                string commonRootForSources = Statics.GetCommonRootForSources(_rootPairs);
                string commonRootForDestinations = Statics.GetCommonRootForDestination(_rootPairs);
                foreach (string notMappedSource in _notMappedSources)
                {
                    // A leftover source file is given a destination path under the destination
                    // root with the same file name.
                    sources.Add(new KeyValuePair<string, string>(notMappedSource, Statics.AppendBackslash(commonRootForDestinations) + Statics.FilterGetLastFolderOrFileName(notMappedSource)));
                }
                foreach (string notMappedDestination in _notMappedDestinations)
                {
                    sources.Add(new KeyValuePair<string, string>(Statics.AppendBackslash(commonRootForSources) + Statics.FilterGetLastFolderOrFileName(notMappedDestination), notMappedDestination));
                }
            }

            return sources;
        }

        /// <summary>
        /// Splits dropped paths into existing files and existing folders, in their original order.
        /// Files are checked first, and only the remaining paths are tested as folders. A path that
        /// is neither on disk is dropped from both outputs.
        /// </summary>
        public static void SeparateFoldersAndFiles(ref string[] _directories, ref string[] _files, string[] _data)
        {
            List<string> data = new List<string>();
            List<string> files = new List<string>();
            List<string> directories = new List<string>();

            foreach (string _path in _data)
            {
                if (File.Exists(_path))
                {
                    files.Add(_path);
                    continue;
                }
                data.Add(_path);
            }
            foreach (string _path in data)
            {
                if (Directory.Exists(_path))
                {
                    directories.Add(_path);
                }
            }
            // Both outputs are always replaced, with an empty array rather than null when nothing
            // was found, so callers can read their Length safely.
            if (files.Count == 0)
            {
                _files = new string[0];
            }
            else
            {
                _files = files.ToArray();
            }
            if (directories.Count == 0)
            {
                _directories = new string[0];
            }
            else
            {
                _directories = directories.ToArray();
            }
        }
        #endregion

    }
}
