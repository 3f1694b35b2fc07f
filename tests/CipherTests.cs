using System.Linq;
using System.Text;
using Xunit;

// The save and master-data cipher (CDataCoder in Common.cs): a 256-bit Rijndael block under Mono.
public class CipherTests
{
	static readonly byte[] Key = Enumerable.Range(1, CDataCoder.KEY_LENGTH).Select(i => (byte)i).ToArray();
	static readonly byte[] Iv = Enumerable.Range(100, CDataCoder.BLOCK_SIZE).Select(i => (byte)i).ToArray();

	[Fact]
	public void EncodedDataDecodesBackFollowedByZeroPadding()
	{
		byte[] plain = Encoding.UTF8.GetBytes("forty bytes of save data, padded to 64!!");
		byte[] cipher = CDataCoder.RijndaelEncode(plain, Key, Iv);

		Assert.Equal(64, cipher.Length);
		Assert.NotEqual(plain, cipher.Take(plain.Length).ToArray());
		byte[] decoded = CDataCoder.RijndaelDecode(cipher, Key, Iv);
		Assert.Equal(plain, decoded.Take(plain.Length).ToArray());
		Assert.All(decoded.Skip(plain.Length), b => Assert.Equal(0, b));
	}
}
