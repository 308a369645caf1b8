/*
 * This is the double version of PropertyIO. It has one encoded bucket per ePropertyCode, and Value
 * is their sum. Setting Value overwrites only FREE_GAME. TakeOut drains buckets in ascending enum
 * order, and both writes broadcast the change in the total.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class PropertyIODouble
{
	private Broadcaster<double>.MIC onChangeMIC = new Broadcaster<double>.MIC();
	public Broadcaster<double> OnChange { get { return onChangeMIC.Broadcaster; } }

	public Dictionary<ePropertyCode, DoubleEnc> Property = new Dictionary<ePropertyCode, DoubleEnc>();

	private List<ePropertyCode> keyList = new List<ePropertyCode>();

	public PropertyIODouble()
	{
		foreach (ePropertyCode key in Enum.GetValues(typeof(ePropertyCode)))
		{
			Property.Add(key, new DoubleEnc());
			keyList.Add(key);
		}
		keyList.Sort(delegate (ePropertyCode k1, ePropertyCode k2) {
            return ((int)k1).CompareTo((int)k2);
        });
	}

	public double Value
	{
		get
		{
			double value = 0;
			foreach (var amount in Property.Values)
				value += amount.Value;
			return value;
		}
		set 
        {
			// With a total of 2.5 and 1 outside FREE_GAME, setting 4 makes the total 5 and sends
			// 2.5.
			double prevValue = this.Value;
			Property[ePropertyCode.FREE_GAME].Value = value;
			onChangeMIC.Say(this.Value - prevValue);
        }
	}

	public bool TakeOut(double _value)
	{
		if(_value < 0)
			return false;

		if (Value >= _value) {
			double prevTotal = Value;
			for (int i = 0; i < keyList.Count; ++i) {
				var key = keyList [i];
				if (Property [key].Value == 0)
					continue;
				// Taking 1.5 from buckets holding 1 and 2: the first bucket drops to 0, then the
				// second drops to 1.5.
				if (Property [key].Value >= _value) {
					Property [key].Value -= _value;
					_value = 0;
				} else {
					double prevValue = Property [key].Value;
					_value -= prevValue;
					Property [key].Value = 0;
				}
				// The loop stops early only when the remainder is exactly zero; otherwise it runs
				// through every key.
				if (_value == 0) {
					break;
				}
			}
			onChangeMIC.Say(Value - prevTotal);
			return true;
		}

		return false;
	}

	public float GetRatio(double _value)
	{
		// A zero argument makes the double division give infinity or NaN, and that result is
		// converted to float without throwing.
		return Convert.ToSingle(this.Value / _value);
	}
}
