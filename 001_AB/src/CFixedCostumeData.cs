/*
 * Holds one costume record; modelAssetBundleVersion packs a bundle version in its low 16 bits and
 * a dress-up property above them.
 */
using System;

[Serializable]
public class CFixedCostumeData
{
	public const int NUM_PARAMETER = 3;

	public string name;

	public int modelID;

	public int galleryNo;

	public int faceMaterialID;

	public int characterID;

	public bool gemGachaFlag;

	public bool gpGachaFlag;

	public bool specialGachaFlag;

	public int modelAssetBundleVersion;

	public int ModelAssetBundleVersion()
	{
		// -1 is passed through as is, because masking it would give 65535.
		if (this.modelAssetBundleVersion == -1)
		{
			return -1;
		}
		return this.modelAssetBundleVersion & 65535;
	}

	public int DressUpProperty()
	{
		// The shift drops the low 16 bits, so 196613 yields 3; -1 yields -1.
		return this.modelAssetBundleVersion >> 16;
	}
}
