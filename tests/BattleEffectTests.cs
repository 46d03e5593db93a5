using LitJson;
using Xunit;

public class BattleEffectTests
{
	[Fact]
	public void ConvertReadsEffectsWithTheirDefaults()
	{
		var attack = AttackEffect.Convert(JsonMapper.ToObject(
			"{\"ID\":3,\"EffectType\":3,\"Cooldown\":2,\"RequireResult\":[1,2],\"RequireAction\":[1],\"EffectValue\":0.25}"));
		Assert.Equal(AttackEffectType.ChangeDamageFactor, attack.EffectType);
		Assert.Equal(AttackEffectTriggerType.OnMoveCast, attack.TriggerType);
		Assert.Equal(EffectCooldownType.Round, attack.CooldownType);
		Assert.Equal(BattleActionResult.Critical | BattleActionResult.Dodge, attack.OptionalResult);
		Assert.Equal(new[] { BattleActionType.Martial }, attack.RequireAction);
		Assert.Equal(0.25f, attack.EffectValue.GetFloatValue(null));

		var defence = DefenceEffect.Convert(JsonMapper.ToObject(
			"{\"ID\":1,\"EffectValue\":{\"Type\":0,\"value\":\"3\"},\"ChokeTexts\":[\"a\",\"b\"],\"RequireResult\":[2]}"));
		Assert.Equal(BattleDamageType.Special, defence.DamageType);
		Assert.Equal(new[] { "a", "b" }, defence.ChokeTexts);
		Assert.Equal(BattleActionResult.Dodge, defence.OptionalResult);
		Assert.Equal(3, defence.EffectValue.GetValue());
	}
}
