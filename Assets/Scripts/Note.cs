/*
 * Declares Note, an internal class with no members at all.
 */
using UnityEngine;

internal class Note {
 
}
