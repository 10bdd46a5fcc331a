/*
 * Opens the garage with the command-line arguments as prefs and prints every Screen line once.
 * Each input line is then tried, in order, as a slider drag, Escape, a wait, or a public
 * VehicleSelection method. After the resulting frames, only the lines whose text changed are
 * printed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Opens the garage, then turns each line of standard input into a click, a slider drag, a key or a wait,
// and prints what changed on the screen.
public static class Program
{
	static readonly Dictionary<string, string> SliderChanges = new Dictionary<string, string>
	{
		{ "F_Chamber", "Set_Front_Chamber" },
		{ "R_Chamber", "Set_Rear_Chamber" },
		{ "F_Suspension", "Set_Front_Suspension" },
		{ "R_Suspension", "Set_Rear_Suspension" },
		{ "F_WheelScale", "Set_Front_tyres" },
		{ "R_WheelScale", "Set_Rear_tyres" },
	};

	public static void Main( string[] args )
	{
		VehicleSelection vs = GarageScene.Open( args );
		// With no earlier snapshot, every line is printed.
		string[] screen = ShowChanges( null );
		string line;
		while( ( line = Console.ReadLine( ) ) != null )
		{
			string[] words = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
			string action = words.FirstOrDefault( );
			MethodInfo method = action == null ? null : typeof( VehicleSelection ).GetMethod( action, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly );
			float number = 0;
			// A number counts only as the second of exactly two words, parsed with '.' as the
			// decimal mark.
			bool hasNumber = words.Length == 2 && float.TryParse( words[ 1 ], NumberStyles.Float, CultureInfo.InvariantCulture, out number );
			// The slider value is set first, clamped to its range, and then the handler named in
			// SliderChanges is called without arguments.
			if( action != null && SliderChanges.ContainsKey( action ) && hasNumber )
			{
				( ( Slider )typeof( VehicleSelection ).GetField( action ).GetValue( vs ) ).value = number;
				typeof( VehicleSelection ).GetMethod( SliderChanges[ action ] ).Invoke( vs, null );
				Engine.Frame( GarageScene.FrameTime );
			}
			else if( line.Trim( ) == "Escape" )
			{
				// The key is held for this one frame only.
				Engine.Frame( GarageScene.FrameTime, KeyCode.Escape );
			}
			else if( action == "wait" && hasNumber )
			{
				GarageScene.Wait( number );
			}
			else if( method != null && method.GetParameters( ).Length == words.Length - 1 )
			{
				// Arguments go in as strings, so a method with parameters of another type makes
				// Invoke throw.
				method.Invoke( vs, words.Skip( 1 ).ToArray<object>( ) );
				Engine.Frame( GarageScene.FrameTime );
			}
			else
			{
				Console.WriteLine( "not known: " + line );
			}
			screen = ShowChanges( screen );
		}
	}

	static string[] ShowChanges( string[] before )
	{
		string[] now = GarageScene.Screen.Select( item => item.Key + ": " + item.Value( ) ).ToArray( );
		for( int i = 0; i < now.Length; i++ )
		{
			// Lines are compared by index, which holds because Screen keeps its order after Open.
			if( before == null || now[ i ] != before[ i ] )
			{
				Console.WriteLine( now[ i ] );
			}
		}
		return now;
	}
}
