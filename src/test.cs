/*
 * Holds a single public static string field, testString, initialized to test.
 */
using SimpleJSON;
using UnityEngine;

public class test
{
	public static string testString = "test";
}
