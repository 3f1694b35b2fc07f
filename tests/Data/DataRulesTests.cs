/*
 * Pins down, by example, what the data code depends on: the Rijndael block size as it shows in
 * output lengths, zero-filled decoding, null for an unreadable table, and which time strings
 * parse, count as invalid or throw.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

// The rules the master data and save data rest on: the 256-bit-block Rijndael cipher (CDataCoder),
// CGameData.ReadEncodedData and the time stamps of the tables and replies (STimeStamp).
public class DataRulesTests
{
	static readonly byte[] Key = Enumerable.Range(1, 32).Select(i => (byte)(i * 7)).ToArray();
	static readonly byte[] IV = Enumerable.Range(1, 32).Select(i => (byte)(i * 3)).ToArray();

	[Fact]
	public void CDataCoderRoundTripsWithA256BitBlock()
	{
		byte[] plain = Enumerable.Range(0, 40).Select(i => (byte)i).ToArray();
		byte[] cipher = CDataCoder.RijndaelEncode(plain, Key, IV);
		// The 40 plain bytes round up to two 32-byte blocks. The 64 bytes on the next line are
		// already whole blocks, yet they still gain a third block.
		Assert.Equal(64, cipher.Length);
		Assert.Equal(96, CDataCoder.RijndaelEncode(new byte[64], Key, IV).Length);

		byte[] decoded = CDataCoder.RijndaelDecode(cipher, Key, IV);
		Assert.Equal(cipher.Length, decoded.Length);
		Assert.Equal(plain, decoded.Take(40).ToArray());
		// Decoding keeps the padded length, and the bytes past the plain text read as zero, so a
		// caller needs the real length or a format that ignores the tail.
		Assert.All(decoded.Skip(40), b => Assert.Equal(0, b));
		Assert.NotEqual(plain, CDataCoder.RijndaelDecode(CDataCoder.RijndaelEncode(plain, Key, IV.Reverse().ToArray()), Key, IV).Take(40).ToArray());
	}

	[Fact]
	public void ReadEncodedDataDecodesATableAndGivesNullForABadPayload()
	{
		CGameData.SetCodeKey(Key);
		CGameData.SetInitializationVector(IV);
		var stream = new MemoryStream();
		new BinaryFormatter().Serialize(stream, new[] { 4, 5, 6 });
		Assert.Equal(new[] { 4, 5, 6 }, CGameData.ReadEncodedData<int[]>(CDataCoder.RijndaelEncode(stream.ToArray(), Key, IV)));

		byte[] notATable = CDataCoder.RijndaelEncode(new byte[] { 0x42, 0x43, 0x44, 0x45 }, Key, IV);
		// This payload decrypts but is not a formatter stream, and the call gives null rather than
		// throwing an exception.
		Assert.Null(CGameData.ReadEncodedData<int[]>(notATable));
	}

	[Fact]
	public void STimeStampParsesTheServerFormatAndTheNoTimeStrings()
	{
		Assert.Equal(new DateTime(2015, 3, 4, 5, 6, 7), STimeStamp.Parse("2015-03-04 05:06:07"));
		Assert.Equal(STimeStamp.INVALID_DATE_TIME, STimeStamp.Parse("0000-00-00 00:00:00"));
		Assert.Equal(STimeStamp.INVALID_DATE_TIME, STimeStamp.Parse(""));
		Assert.Throws<FormatException>(() => STimeStamp.Parse("2015/03/04 05:06:07"));
		Assert.True(STimeStamp.IsInvalidTimeStr("2037-12-25 00:00:00"));
		Assert.False(STimeStamp.IsInvalidTimeStr("2015-03-04 05:06:07"));
		Assert.Equal(3600ul, STimeStamp.GetSortKeyTime("2014-01-01 12:11:11"));
	}
}
