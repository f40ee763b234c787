/*
 * Empty MonoBehaviour with no fields, methods or Unity callbacks.
 */
using UnityEngine;
using Model;

public class TestTree : MonoBehaviour {
}
