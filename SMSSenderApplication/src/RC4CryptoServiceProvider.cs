/*
 * Encrypts or decrypts a byte array in place with the RC4 stream cipher. Encrypt first rebuilds
 * the 256-byte permutation table from the key, then XORs each data byte with the next keystream
 * byte. Decrypt is the same call, because XORing twice with one keystream restores the input.
 */
using System;

class RC4CryptoServiceProvider
{
	//
	// variabili private
	//

	private byte[] _SBox;

	public RC4CryptoServiceProvider()
	{
		this._SBox = new byte[256];
	}

	//
	// metodi privati
	//

	private void RC4Init(byte[] Key)
	{
		int i;
		for (i = 0; i < this._SBox.Length; i++)
		{
			this._SBox[i] = (byte)i;
		}
		Int32 KeyLength = Key.Length;
		if (KeyLength > 0)
		{
			int j = 0;
			byte tmp;
			for (i = 0; i < this._SBox.Length; i++)
			{
				// Key bytes are reused in a cycle: a 3-byte key feeds Key[0], Key[1], Key[2],
				// Key[0] and so on into the 256 swaps.
				j = (j + this._SBox[i] + Key[i % KeyLength]) % 256;
				tmp = this._SBox[i];
				this._SBox[i] = this._SBox[j];
				this._SBox[j] = tmp;
			}
		}
	}

	private void RC4Process(byte[] Data)
	{
		int i = 0;
		int j = 0;
		byte tmp;

		for (int n = 0; n < Data.Length; n += 1)
		{
			j = (j + 1) % 256;
			i = (i + this._SBox[j]) % 256;
			tmp = this._SBox[i];
			this._SBox[i] = this._SBox[j];
			this._SBox[j] = tmp;
			Data[n] = (byte)(Data[n] ^ _SBox[(_SBox[j] + _SBox[i]) % 256]);
		}
	}

	//
	// metodi pubblici
	//

	public byte[] Decrypt(byte[] InputBuffer, byte[] Key)
	{
		return Encrypt(InputBuffer, Key);
	}

	public byte[] Encrypt(byte[] InputBuffer, byte[] Key)
	{
		this.RC4Init(Key);
		this.RC4Process(InputBuffer);
		// The caller's array is returned itself, now overwritten, not a copy.
		return InputBuffer;
	}
}
