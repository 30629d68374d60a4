using System.IO;
using UnityEngine;

///////////////////////////////////////////////////////////////////////////////////////////////////
// STATIC CLASS
// 
// File & directory stuff
// 
// GetProjectDataPath -> Returns the path to the project's Data folder. Use this function instead 
// of Application.dataPath because the latter uses all the dang back slashes that Unity's skips 
// configure for.
// 
// GetProjectRoot -> Returns the project path.
// 
// AppendTrailingSeparator -> Append a trailing directory separator to a given path if it does not 
// already exist.
// 
// GetDirectorySeparator -> Returns the directory separator used by the current OS.
// 
// FixDirectorySeparatorsForOS -> On Windows, fix directory separators so that they use back slashes. 
// On OSX and Linux use forward slashes. Does not work if working on an unsupported directory 
// separator.
// 
// FixDirectorySeparatorsForUnity -> Regardless of the OS, converts all directory separators to 
// forward slashes, which is what Unity expects.
// 
// GetExtension -> Returns the extension of the passed in path.
// 
// GetDirectory -> Returns the directory of the passed in path.
// 
// AbsolutePathToAssetPath -> Converts an absolute path to a project relative path.
///////////////////////////////////////////////////////////////////////////////////////////////////
public static class UnityDirectoriesUtil
{
    ///////////////////////////////////////////////////////////////////////////////////////////////
    // Returns the path that items are saved to when using the Unity editor.
    // In the Unity editor, this path is in "ProjectName/Assets".
    // Building the game will alter the path and put it in "%GameFolder%_Data".
    // 
    // Since Unity always uses forward slash as the directory separator, use DirectoryInfo to 
    // convert the path to a normal string that uses back slashes as needed.
    public static string GetProjectDataPath(bool includeTrailingSeparator = false)
    {
        string tPath = new DirectoryInfo(Application.dataPath).FullName;
        return includeTrailingSeparator ? AppendTrailingSeparator(tPath) : tPath;
    }
    ///////////////////////////////////////////////////////////////////////////////////////////////
    // If you want to use this class in a variety of different projects, you will probably want a 
    // way to find the absolute path to the current project instead of hard coding it.
    // 
    // There are various steps that need to be taken to arrive at the desired path.
    // Doing it all in one line makes it kinda hard to read, so instead it is broken up 
    // into several steps.
    // 
    // As a bonus, this function will remove extraneous directories so that the returned path points
    // to the root of the project.
    public static string GetProjectRoot(bool includeTrailingSeparator = false)
    {
        // In the editor the data path ends in Assets, so its Parent is the project folder.
        string tPath = "";
        /////////////////////////////////////////////////////////////////////////////////////////
        // Get the Project data path
        // Create a new DirectoryInfo object using the returned value.
        // Get the .Parent property of the data path. This returns a new DirectoryInfo object that 
        // represents the level above it. From there, convert it to a normal string. Use normalized
        // directory separators.
        tPath = new DirectoryInfo(GetProjectDataPath(false)).Parent.ToString();
        return includeTrailingSeparator ? AppendTrailingSeparator(tPath) : tPath;
    }
    ///////////////////////////////////////////////////////////////////////////////////////////////
    // Appends a directory separator to the end of the given path, if the path does not already have
    // one.
    public static string AppendTrailingSeparator(string path)
    {
        // A null path falls through and returns just the separator, because null concatenates as
        // empty. An empty path also returns just the separator.
        if(path != null && path.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            return path;
        }
        return path + Path.DirectorySeparatorChar;
    }
    ///////////////////////////////////////////////////////////////////////////////////////////////
    // The character used by the current OS as a directory separator.
    public static char GetDirectorySeparator()
    {
        return Path.DirectorySeparatorChar;
    }
    ///////////////////////////////////////////////////////////////////////////////////////////////
    // Ensures the given path uses the correct directory separators for the current OS.
    public static string FixDirectorySeparatorsForOS(string input)
    {
        // input must not be null, since Replace is called on it in both slash branches.
        if(GetDirectorySeparator() == '/')
        {
            // On systems that use '/', backslashes become forward slashes, so a Windows-style path
            // is turned into a usable one.
            return input.Replace('\\', '/');
        }
        else if(GetDirectorySeparator() == '\\')
        {
            return input.Replace('/', '\\');
        }
        else
        {
            Debug.LogWarning("Unsupported Directory Separator. This function only fixes forward and back slashes.");
            return input;
        }
    }
    ///////////////////////////////////////////////////////////////////////////////////////////////
    // Ensures the given path uses the correct directory separator for Unity,
    // which is a forward slash regardless of the OS.
    public static string FixDirectorySeparatorsForUnity(string input)
    {
        // Only the current OS separator is replaced. On Windows 'a\b' becomes 'a/b', while on
        // macOS or Linux any backslashes are left as they are.
        return input.Replace(GetDirectorySeparator(), '/'); //make sure the directory separate is replaced by a foward slash for Unity.
    }
    ///////////////////////////////////////////////////////////////////////////////////////////////
    // Returns the extension from the given path
    public static string GetExtension(string path)
    {
        // The result includes the leading dot, so "a/b.png" gives ".png". A path without an
        // extension gives an empty string.
        return Path.GetExtension(path);
    }
    ///////////////////////////////////////////////////////////////////////////////////////////////
    // Returns a relative directory from the passed path.
    public static string GetDirectory(string path)
    {
        // This returns the containing folder, so "a/b.png" gives "a". A root path gives null.
        return Path.GetDirectoryName(path);
    }
    ///////////////////////////////////////////////////////////////////////////////////////////////
    // Converts an absolute path to a path relative to the Unity project
    public static string AbsolutePathToAssetPath(string path, bool includeAssetsRoot)
    {
        // The root ends with a separator, so the Assets folder itself without one does not match,
        // and the result never starts with a separator. Matching is ordinal and case-sensitive.
        string tAssetRoot = GetProjectDataPath(true);
        ///////////////////////////////////////////////////////////////////////////////////////////
        // absolute path doesn't contain the proper asset root... 
        // it's probably an invalid path.
        if(!path.Contains(tAssetRoot))
        {
            // On a mismatch the input comes back unchanged after logging.
            Debug.LogError(path + " does not appear to be a valid Unity asset path.");
            return path;
        }
        // Replace removes every occurrence of the root, not only the prefix. For example, with
        // data path C:\Proj\Assets, input C:\Proj\Assets\Art\a.png gives Art/a.png, or
        // Assets/Art/a.png with includeAssetsRoot.
        string tPath = path.Replace(tAssetRoot, string.Empty);
        tPath = FixDirectorySeparatorsForUnity(tPath);
        if(includeAssetsRoot)
        {
            tPath = "Assets/" + tPath;
        }
        return tPath;
    }
}
