/*
 * Returns every file path found in the Scripts/Combat/AttackControllers folder under the Unity
 * data path.
 */
using UnityEngine;
using System.IO;

public static class AvaibleActionControllers 
{


    public static string[] GetAvailableActionControllers()
    {
        string folderPath = Application.dataPath+ "/Scripts/Combat/AttackControllers/";


        return Directory.GetFiles(folderPath);

    }




}
