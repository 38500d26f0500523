/*
 * Item type that adds no members of its own to ItemBase.
 */
using UnityEngine;
using UnityEngine.UI;

public class Device : ItemBase {

}
