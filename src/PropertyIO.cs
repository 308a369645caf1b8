/*
 * Keeps a long amount split into one encoded bucket per ePropertyCode. Value sums every bucket,
 * and setting it overwrites only FREE_GAME. TakeOut spends buckets in ascending enum order. Both
 * writes broadcast the change in the total.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class PropertyIO
{
	private Broadcaster<long>.MIC onChangeMIC = new Broadcaster<long>.MIC();
	public Broadcaster<long> OnChange { get { return onChangeMIC.Broadcaster; } }

	public Dictionary<ePropertyCode, LongEnc> Property = new Dictionary<ePropertyCode, LongEnc>();

	private List<ePropertyCode> keyList = new List<ePropertyCode>();

	public PropertyIO()
	{
		foreach (ePropertyCode key in Enum.GetValues(typeof(ePropertyCode)))
		{
			Property.Add(key, new LongEnc());
			keyList.Add(key);
		}
		// Sorting by numeric enum value sets the order in which TakeOut spends the buckets.
		keyList.Sort(delegate (ePropertyCode k1, ePropertyCode k2) {
            return ((int)k1).CompareTo((int)k2);
        });
	}

	public long Value
	{
		get
		{
			long value = 0;
			foreach (var amount in Property.Values)
				value += amount.Value;
			return value;
		}
		set 
        {
			// The broadcast is the change, not the new value. With a total of 10 and 3 outside
			// FREE_GAME, setting 5 makes the total 8 and sends -2.
			long prevValue = this.Value;
			Property[ePropertyCode.FREE_GAME].Value = value;
			onChangeMIC.Say(this.Value - prevValue);
        }
	}

	public bool TakeOut(long _value)
	{
		if(_value < 0)
			return false;

		if (Value >= _value) {
			long prevTotal = Value;
			for (int i = 0; i < keyList.Count; ++i) {
				var key = keyList [i];
				if (Property [key].Value == 0)
					continue;
				// Taking 4 from buckets holding 3 and 5: the first bucket drops to 0 and leaves 1
				// to take, then the second drops to 4.
				if (Property [key].Value >= _value) {
					Property [key].Value -= _value;
					_value = 0;
				} else {
					long prevValue = Property [key].Value;
					_value -= prevValue;
					Property [key].Value = 0;
				}
				if (_value == 0) {
					break;
				}
			}
			onChangeMIC.Say(Value - prevTotal);
			return true;
		}

		return false;
	}

	public float GetRatio(float _value)
	{
		// A long divided by a float gives float division, so an argument of 0 returns infinity or
		// NaN instead of throwing.
		return Convert.ToSingle(this.Value / _value);
	}
}
