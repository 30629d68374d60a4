using UnityEngine;
using System;

///////////////////////////////////////////////////////////////////////////////
// Bitmask usage:
// 
// Define a enum that will be show in the bitmask, 
// make sure it is powers of 2.
// 
// public enum TestBitMaskThing
//	{
//		NOTHING  = 0,
//		TEST_ONE = 1,
//	    TEST_TWO = 2,
//	    TEST_ALL = ~0,
//	}
// 
//	This will convert the bitmask int result to the enum
//  LayerMask lm = (LayerMask)(TestBitMaskThing)bitmask;
///////////////////////////////////////////////////////////////////////////////

public class BitMaskAttribute : PropertyAttribute
{
	public Type propType;

	/// <summary>
	/// This only holds the enum type next to the marked field. The attribute itself draws nothing
	/// and checks nothing.
	/// </summary>
	public BitMaskAttribute(Type aType)
	{
		propType = aType;
	}
}
