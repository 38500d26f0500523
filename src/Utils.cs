using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Utils
{
    /// <summary>
    /// True while the mouse, or the first touch, is over a UI object, so the map ignores it.
    /// </summary>
    public static bool CheckTouch()
    {
        EventSystem eventSystem = EventSystem.current;
        if (eventSystem == null)
        {
            return false;
        }

        if (Input.touchCount > 0)
        {
            return eventSystem.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
        }

        return eventSystem.IsPointerOverGameObject();
    }

    /// <summary>
    /// A full copy of a [Serializable] object graph, made with BinaryFormatter as the save file is.
    /// </summary>
    public static T DeepClone<T>(T obj)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(stream, obj);
            stream.Position = 0;
            return (T)bf.Deserialize(stream);
        }
    }
}
