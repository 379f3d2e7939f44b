/*
 * Checks that BitArrayUtil writes and reads an integer across a byte boundary and rejects bit
 * positions past the array's end.
 */
using System;
using Xunit;

public class BitArrayUtilTests
{
	[Fact]
	public void SetIntWritesMostSignificantBitFirstFromEachBytesLowBit()
	{
		byte[] tBytes = new byte[2];

		BitArrayUtil.SetInt( tBytes, 10, 3, 5 );

		// 5 is 101 in three bits, and bits 10, 11 and 12 are bits 2, 3 and 4 of byte 1, which
		// gives 0x14.
		Assert.Equal( new byte[] { 0, 0x14 }, tBytes );
		Assert.Equal( 5, BitArrayUtil.GetInt( tBytes, 10, 3 ) );
		Assert.Throws<IndexOutOfRangeException>( () => BitArrayUtil.SetBit( tBytes, 16, true ) );
		Assert.Throws<IndexOutOfRangeException>( () => BitArrayUtil.GetBit( tBytes, 16 ) );
	}
}
