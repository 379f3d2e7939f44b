/*
 * Packs integers into a byte array as a bit stream and reads them back, addressing bits by
 * absolute position. SetBit and GetBit split a position into a byte index and a bit offset, and
 * SetInt and GetInt loop over them one bit at a time, with a value's most significant bit at the
 * lowest position.
 */
using UnityEngine;

public static class BitArrayUtil
{
	private static readonly byte[] itsBitTableP = new byte[] { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80 };
	private static readonly byte[] itsBitTableN = new byte[] { 0xFE, 0xFD, 0xFB, 0xF7, 0xEF, 0xDF, 0xBF, 0x7F };

	public static void SetBit( byte[] theByteArrey, int thePosition, bool theValue )
	{
		// Position 17 gives byte 2, offset 1; a byte index at or past the array's end throws
		// rather than growing the array.
		int tIndex = thePosition / 8;
		int tOffset = thePosition % 8;

		if ( tIndex < theByteArrey.Length )
		{
			if ( theValue )
			{
				theByteArrey[tIndex] |= itsBitTableP[tOffset];
			}
			else
			{
				theByteArrey[tIndex] &= itsBitTableN[tOffset];
			}
		}
		else
		{
			throw new System.IndexOutOfRangeException( "Set position out of range." );
		}
	}

	public static bool GetBit( byte[] theByteArrey, int thePosition )
	{
		bool tBit = false;

		int tIndex = thePosition / 8;
		int tOffset = thePosition % 8;

		if ( tIndex < theByteArrey.Length )
		{
			tBit = 0 < ( theByteArrey[tIndex] & itsBitTableP[tOffset] );
		}
		else
		{
			throw new System.IndexOutOfRangeException( "Get position out of range." );
		}

		return tBit;
	}

	public static void SetInt( byte[] theByteArrey, int thePosition, int theLength, int theValue )
	{
		// Bits are filled from the last position backwards, least significant first: 5 in 3 bits
		// at position 10 sets bits 10, 11 and 12 to 1, 0, 1. Higher bits are dropped, so 9 in 3
		// bits stores 1.
		int tLastIndex = thePosition + theLength - 1;
		int tValue = theValue;

		for ( int tIndexShift = 0; tIndexShift < theLength; tIndexShift++ )
		{
			SetBit( theByteArrey, tLastIndex - tIndexShift, 0 < ( tValue % 2 ) );
			tValue /= 2;
		}
	}

	public static int GetInt( byte[] theByteArrey, int thePosition, int theLength)
	{
		int tValue = 0;

		for ( int tIndexShift = 0; tIndexShift < theLength; tIndexShift++ )
		{
			// Doubling before each bit reads the same order back: the example above gives 1, 2,
			// then 5.
			tValue *= 2;
			if ( GetBit( theByteArrey, ( thePosition + tIndexShift ) ) )
			{
				tValue = tValue + 1;
			}
		}

		return tValue;
	}


}
