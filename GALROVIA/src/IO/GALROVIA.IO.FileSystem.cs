using System;
using System.Collections.Generic;
using System.IO;

namespace GALROVIA.IO
{
    public class FileSystem
    {
        /// <summary>
        /// Returns a list of files and folders
        /// </summary>
        /// <param name="path">Folder to iterate</param>
        /// <param name="searchPattern">File search pattern eg. *.jpg</param>
        /// <returns>List</returns>
        public static List<String> GetFilesRecursive(String path, String searchPattern)
        {
            // Store results in the file results list.
            List<String> result = new List<String>();

            // Store a stack of our directories
            Stack<String> stack = new Stack<String>();

            // Add initial directory.
            stack.Push(path);

            // Continue while there are directories to process
            while (stack.Count > 0)
            {
                // Get top directory from stack
                String dir = stack.Pop();

                // Any exception, including a missing or unreadable start folder, skips that folder
                // silently. The list gathered so far is still returned.
                try
                {
                    // Add all files and folders at this directory to the result List.
                    result.AddRange(Directory.GetFiles(dir, searchPattern));
                    // Folders are listed whatever searchPattern is, because the pattern filters
                    // only files.
                    result.AddRange(Directory.GetDirectories(dir));

                    // Add all directories at this directory.
                    foreach (String dn in Directory.GetDirectories(dir))
                    {
                        // Stack order makes the walk depth-first, so the results are not sorted.
                        stack.Push(dn);
                    }

                }
                catch
                {
                    // No Access
                }
            }

            // Return the list
            return result;
        }
    }
}
