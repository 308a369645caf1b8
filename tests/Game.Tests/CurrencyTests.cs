/*
 * These tests check the encoded number types and the currency properties built on them, without
 * starting the app. Each test creates its own values.
 */
using System.Collections.Generic;
using Xunit;

// The currencies (UserProperty.Gold, Candy, Meat) rest on PropertyIO / PropertyIODouble over the encoded numbers.
public class CurrencyTests
{
    [Fact]
    public void EncodedNumbersKeepTheirValueAcrossKeySlots()
    {
        var meat = new LongEnc();
        var gold = new DoubleEnc();
        // Twenty-five writes check that each value reads back unchanged after repeated writes.
        for (int i = 0; i < 25; i++)
        {
            meat.Value = 1000L * i + 7;
            gold.Value = 123.4 * i;
            Assert.Equal(1000L * i + 7, meat.Value);
            // DoubleEnc returns whole numbers: 123.4 × 3 = 370.2 reads back as 370.
            Assert.Equal(System.Math.Round(123.4 * i), gold.Value);
        }
        meat.Value = long.MaxValue;
        // long.MaxValue is checked only as a lower bound, not for an exact read-back.
        Assert.True(meat.Value > 9223200000000000000L);
    }

    [Fact]
    public void SettingTheValueSaysTheChange()
    {
        var candy = new PropertyIO();
        var said = new List<long>();
        candy.OnChange.Subscribe(said.Add);
        candy.Value = 300;
        candy.Value = 120;
        // OnChange reports the difference, not the new value: 0 to 300 gives 300, and 300 to 120
        // gives -180.
        Assert.Equal(new List<long> { 300, -180 }, said);
        Assert.Equal(120, candy.Value);
    }

    [Fact]
    public void TakeOutRefusesMoreThanHeldOrANegativeAmount()
    {
        var meat = new PropertyIO();
        meat.Value = 50;
        // A refused TakeOut leaves the value untouched, and taking exactly what is held leaves 0.
        Assert.False(meat.TakeOut(51));
        Assert.False(meat.TakeOut(-1));
        Assert.Equal(50, meat.Value);
        Assert.True(meat.TakeOut(50));
        Assert.Equal(0, meat.Value);

        var gold = new PropertyIODouble();
        gold.Value = 10;
        // PropertyIODouble refuses 10.5 from 10, and 4 from 10 leaves 6.
        Assert.False(gold.TakeOut(10.5));
        Assert.True(gold.TakeOut(4));
        Assert.Equal(6, gold.Value);
    }
}
