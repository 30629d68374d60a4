/*
 * Marks a character as a door user through IDoorUser; the class adds no members of its own.
 */
using UnityEngine;
using UnityEngine.AI;

public class CharacterDoorUser : MonoBehaviour, IDoorUser
{
}
