using UnityEngine;
using System.IO;

public static class AvaibleActionControllers 
{


    public static string[] GetAvailableActionControllers()
    {
        // Returns full paths of every file in this folder, not bare names. Directory.GetFiles
        // throws if the folder is missing.
        string anlPath = Application.dataPath+ "/Scripts/Combat/AttackControllers/";
        string[] dirContent = Directory.GetFiles(anlPath);


        return dirContent;

    }




}
