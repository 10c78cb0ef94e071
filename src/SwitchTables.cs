/*
 * Holds two static string-to-integer maps that stay null until some code assigns them.
 */
using System;
using System.Collections.Generic;

class SwitchTables
{
    internal static System.Collections.Generic.Dictionary<System.String, System.Int32> switchMap1;
	internal static System.Collections.Generic.Dictionary<System.String, System.Int32> switchMap2;
}
