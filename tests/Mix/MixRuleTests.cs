using System.Collections.Generic;
using System.Reflection;
using GameServer;
using Xunit;
using MIX;

// The rules of CMix that the mix and quality-up results rest on, on a player logged in from the
// title into the atelier (the client's own containers and master data), in a fresh application domain.
public class MixRuleTests
{
	[Fact]
	public void MaterialsPropertiesQualityAndLimits()
	{
		Isolated.Run(RulesBody);
	}

	static void RulesBody()
	{
		Container nuts = null, nuts90 = null, herb = null, herb100 = null, staff = null, sword = null, clothes = null;
		TownSession.NewPlayer(u =>
		{
			u.GameMoney = 30;
			nuts = MixSession.Give(u, 4, 30, 1);		// ニューズ, 癒しの力
			nuts90 = MixSession.Give(u, 4, 90);
			MixSession.Give(u, 4, 60);
			herb = MixSession.Give(u, 5, 50, 2, 4);	// 魔法の草, よい香り and 鋭い刃
			herb100 = MixSession.Give(u, 5, 100);
			staff = MixSession.Give(u, 1, 0);			// 木の杖: a weapon, ロロナ's
			sword = MixSession.Give(u, 8, 4);			// 騎士の剣: a weapon, another's
			clothes = MixSession.Give(u, 2, 0);		// 旅人の服: a protector, ロロナ's
		});
		MixSession.ToAtelier();

		// Count limits: the materials held (3 ニューズ, 2 魔法の草), then the money (30).
		Assert.Equal(2, CMix.GetEnableMakeNum(0, 10));		// 中和剤 at 10 each: the herbs limit
		Assert.Equal(1, CMix.GetEnableMakeNum(3, 10));		// ヒーリングサルヴ at 20 each: the money limits
		Assert.False(CMix.IsEnableMake(2));					// it takes 中和剤, which the player has none of

		// Property selection: a pair combines into its property; only what the item takes is kept.
		Assert.Equal(new ushort[] { 3 }, CMix.GetCombinePropertyList(Ids(nuts, herb), 7));	// 聖なる癒し
		Assert.Equal(new ushort[] { 2 }, CMix.GetCombinePropertyList(Ids(herb), 7));			// a salve takes no 鋭い刃
		Assert.Equal(new ushort[] { 4 }, CMix.GetCombinePropertyList(Ids(herb), 1));			// a staff takes only 鋭い刃
		Assert.Equal(3, CMix.SearchPropertyPair(2, 1));

		// Quality: the materials' average, raised by the quality properties (their sum kept to
		// 100%), kept to 100.
		Assert.Equal(40, Quality(3, Ids(herb), Ids(nuts)));
		Assert.Equal(68, Quality(3, Ids(herb), Ids(nuts), 1, 3));		// +20% +50%
		Assert.Equal(80, Quality(3, Ids(herb), Ids(nuts), 1, 3, 3));		// +120% counts as +100%
		Assert.Equal(100, Quality(3, Ids(herb100), Ids(nuts90), 3));	// 142 is kept to 100

		// Quality up: ten material slots at most; an equipment material's experience grows with its
		// level and by a quarter each for the base's category and character.
		CMix.ClearQUMaterial();
		for (ulong id = 1; id <= 11; id++) CMix.SetQualityUpMaterial(id);
		Assert.Equal(10, CMix.GetQUMaterialNum());
		Assert.DoesNotContain(11ul, CMix.GetQUValidMaterialList());
		CMix.ClearQUMaterial();
		CMix.BaseContainerID = ulong.Parse(staff.Id);
		Assert.Equal(37u, CMix.GetQUExp(ulong.Parse(sword.Id)));		// 10 x (1 + 4/2) x 1.25
		Assert.Equal(12u, CMix.GetQUExp(ulong.Parse(clothes.Id)));		// 10 x 1.25
		Assert.Equal(73u, CMix.GetQUExp(1, Ids(sword, clothes), RESULT_TYPE.GREAT));	// 49 x 150%
	}

	static List<ulong> Ids(params Container[] containers)
	{
		var ids = new List<ulong>();
		foreach (Container c in containers) ids.Add(ulong.Parse(c.Id));
		return ids;
	}

	/// <summary>The quality CMix gives the recipe's item from these materials (slot 0, slot 1) and
	/// properties: what MIX_START puts in the pot and the category screen shows.</summary>
	static int Quality(int recipeId, List<ulong> slot0, List<ulong> slot1, params ushort[] properties)
	{
		CMix.RecipeID = recipeId;
		CMix.ClearMaterialAll();
		slot0.ForEach(id => CMix.AddMaterial(0, id));
		slot1.ForEach(id => CMix.AddMaterial(1, id));
		CMix.ClearProperty();
		foreach (ushort p in properties) CMix.AddProperty(p);
		MethodInfo calc = typeof(CMix).GetMethod("CalcQuality", BindingFlags.NonPublic | BindingFlags.Static);
		return (byte)calc.Invoke(null, new object[] { recipeId });
	}
}
