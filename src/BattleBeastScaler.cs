/*
 * Turns a beast ID into a uniform scale vector, and derives a gauge scale that shrinks as the
 * beast grows. The listed IDs come in pairs ending in 0 and 1, and each pair shares one base
 * scale; any other ID falls back to 10. IDs 1000121 and 1000151 get an extra multiplier on top of
 * their pair's base. FindBeastGaugeScale calls FindBeastScale, so both always agree for the same
 * ID.
 */
using UnityEngine;

public class BattleBeastScaler
{
    /// <summary>
    /// Serves as the fallback scale for unlisted IDs and as the reference that FindBeastGaugeScale
    /// divides by.
    /// </summary>
    private const float BEAST_DEFAULT_SCALE = 10.0f;
    public readonly float GAUGE_DEFAULT_SCALE = 0.15f;

    public Vector3 FindBeastScale(int beastID, eBeastRole role)
    {
        Vector3 beastScale = Vector3.one;
        if(beastID == 1000010 || beastID == 1000011)
        {
            beastScale = Vector3.one * 11.5f;
        }
        else if(beastID == 1000030 || beastID == 1000031)
        {
            beastScale = Vector3.one * 6.0f;
        }
        else if(beastID == 1000040 || beastID == 1000041)
        {
            beastScale = Vector3.one * 8.0f;
        }
        else if(beastID == 1000060 || beastID == 1000061)
        {
            beastScale = Vector3.one * 9.0f;
        }
        else if(beastID == 1000080 || beastID == 1000081)
        {
            beastScale = Vector3.one * 9.5f;
        }
        else if (beastID == 1000110 || beastID == 1000111)
        {
            beastScale = Vector3.one * 12.5f;
        }
        else if (beastID == 1000120 || beastID == 1000121)
        {
            beastScale = Vector3.one * 9.0f;
        }
        else if (beastID == 1000150 || beastID == 1000151)
        {
            beastScale = Vector3.one * 7.0f;
        }
        else if (beastID == 1000180 || beastID == 1000181)
        {
            beastScale = Vector3.one * 11.0f;
        }
        else if (beastID == 1000190 || beastID == 1000191)
        {
            beastScale = Vector3.one * 11.5f;
        }
        else if (beastID == 1000200 || beastID == 1000201)
        {
            beastScale = Vector3.one * 8.5f;
        }
        else if (beastID == 1000260 || beastID == 1000261)
        {
            beastScale = Vector3.one * 11.5f;
        }
        else if (beastID == 1000270 || beastID == 1000271)
        {
            beastScale = Vector3.one * 11.5f;
        }
        else if (beastID == 1000280 || beastID == 1000281)
        {
            beastScale = Vector3.one * 11.5f;
        }
        else if (beastID == 1000290 || beastID == 1000291)
        {
            beastScale = Vector3.one * 11.5f;
        }
        else if (beastID == 1000300 || beastID == 1000301)
        {
            beastScale = Vector3.one * 11.5f;
        }
        else
        {
            beastScale = Vector3.one * BEAST_DEFAULT_SCALE;
        }

        // The multiplier applies after the base scale: 1000121 becomes 9.0 × 1.1 = 9.9, and
        // 1000151 becomes 7.0 × 1.2 = 8.4.
        switch (beastID)
        {
            case 1000121:
                beastScale *= 1.1f; 
                break;
            case 1000151:
                beastScale *= 1.2f; 
                break;
        }

        return beastScale;
    }

    public Vector3 FindBeastGaugeScale(int beastID, eBeastRole role)
    {
        Vector3 beastScale = FindBeastScale(beastID, role);
        // Only x is read, which is enough because every scale above is uniform. A beast at scale
        // 11.5 gives a ratio of 10 / 11.5 ≈ 0.87 and a gauge of ≈ 0.13, while the default scale of
        // 10 keeps the gauge at 0.15.
        float scaleRatio = BEAST_DEFAULT_SCALE / beastScale.x;
        float finalScale = GAUGE_DEFAULT_SCALE * scaleRatio;

        return Vector3.one * finalScale;
    }
}
