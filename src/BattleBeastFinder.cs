/*
 * Finds battle targets in a list of beasts by world x position, role and escape state. Most
 * queries leave out beasts in Battle_Escape and treat a larger x as further forward. The range
 * queries start from FindBeastOrderByDescRightSide. Queries that return arrays give null rather
 * than an empty array, so callers must check for null. The list is stored by reference, so later
 * queries see changes the owner makes to it.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class BattleBeastFinder
{
    List<Beast> generateBeasts;
    Transform battleCamTrans;
    /// <summary>
    /// Taken from BattleWorldWidth and subtracted from the camera x to get the left edge that
    /// ClosestBeastsInScreen uses.
    /// </summary>
    float screenHalfWidth;

    public BattleBeastFinder(List<Beast> generateBeasts)
    {
        this.generateBeasts = generateBeasts;
        this.battleCamTrans = App.Instance.BattleCamera.transform;
        this.screenHalfWidth = GameHost.GameScreen.BattleWorldWidth;
    }

    /// <summary>
    /// Returns beasts that are not escaping and whose x is at or right of the camera x minus
    /// screenHalfWidth, rightmost first. For example, a camera at 10 with a value of 8 keeps beasts
    /// at x &gt;= 2. No right edge is checked.
    /// </summary>
    public Beast[] ClosestBeastsInScreen
    {
        get
        {
            float screenStartPos = battleCamTrans.position.x - screenHalfWidth;

            var frontBeasts = generateBeasts
                              .OrderByDescending(beast => beast.transform.position.x)
                              .Where(beast =>
                              {
                                  if (beast.transform.position.x >= screenStartPos && beast.CurrentState != ePawnState.Battle_Escape)
                                    return true;
                                  return false;
                              }).ToArray();
            
            if (frontBeasts.Length == 0)
            {
                return null;
            }

            return frontBeasts;
        }
    }

    /// <summary>
    /// Returns the first beast in list order, not by position, that is not escaping; null if the
    /// list is empty or every beast is escaping.
    /// </summary>
    public Beast FindAliveBeast
    {
        get
        {
            Beast aliveBeast = generateBeasts.FirstOrDefault(beast => beast.CurrentState != ePawnState.Battle_Escape);
            if(aliveBeast == null)
            {
                return null;
            }
             
            return aliveBeast;
        }
    }

    /// <summary>
    /// Returns beasts that are not escaping, sorted by descending x. This is the shared starting
    /// set for the rightmost and range queries.
    /// </summary>
    public Beast[] FindBeastOrderByDescRightSide
    {
        get
        {
            var descBeasts = generateBeasts
                            .Where(beast => beast.CurrentState != ePawnState.Battle_Escape)
                            .OrderByDescending(beast => beast.transform.position.x)
                            .ToArray();

            if (descBeasts.Length == 0)
            {
                return null;
            }
            return descBeasts;
        }
    }

    /// <summary>
    /// Returns the first beast in list order that is not escaping and has the Fly or Long role.
    /// </summary>
    public Beast FindOnBattleFlyOrLongRoleBeast
    {
        get
        {
            Beast findBeast = generateBeasts.FirstOrDefault(beast => (beast.Stat.Role == eBeastRole.Fly ||
                                                                                  beast.Stat.Role == eBeastRole.Long) &&
                                                                                  beast.CurrentState != ePawnState.Battle_Escape);
            if(findBeast == null)
            {
                return null;
            }
            return findBeast;
        }
    }

    /// <summary>
    /// Returns the rightmost beast that is not escaping, or null if there is none.
    /// </summary>
    public Beast FindMostRightSideBeast
    {
        get
        {
            Beast[] beastRightSides = FindBeastOrderByDescRightSide;
            if(beastRightSides == null)
            {
                return null;
            }

            if (beastRightSides.Length == 0)
            {
                return null;
            }

            return beastRightSides[0];
        }
    }

    /// <summary>
    /// Returns the leftmost beast whose serial differs from ignoreBeast's serial; unlike most
    /// queries, it includes escaping beasts. ignoreBeast must not be null, because its serial is
    /// read for every beast.
    /// </summary>
    public Beast FindMostLeftSideBeast(Beast ignoreBeast)
    {
        Beast[] findBeast = generateBeasts
                            .Where(beast => beast.SelfData.Serial != ignoreBeast.SelfData.Serial)
                            .OrderBy(beast => beast.transform.position.x)
                            .ToArray();

        if (findBeast.Length == 0)
        {
            return null;
        }

        return findBeast[0];
    }

    /// <summary>
    /// Returns the rightmost beast that is not escaping and whose x is in (rangeMin, rangeMax];
    /// here the lower bound is exclusive. For example, with range 0 to 5 and beasts at 5, 3 and 0,
    /// the beast at 5 is returned and the one at 0 never matches.
    /// </summary>
    public Beast FindClosestBeast(float rangeMin, float rangeMax)
    {
        Beast[] orderdDescBeast = FindBeastOrderByDescRightSide;
        if(orderdDescBeast == null)
        {
            return null;
        }

        Beast closestBeast = orderdDescBeast
                            .FirstOrDefault(beast => rangeMin < beast.transform.position.x &&
                                                    beast.transform.position.x <= rangeMax);
        if(closestBeast == null)
        {
            return null;
        }

        return closestBeast;
    }

    /// <summary>
    /// Returns the rightmost beast that is not escaping, does not have the Fly role and has x in
    /// [rangeMin, rangeMax], with both ends inclusive.
    /// </summary>
    public Beast FindClosestGroundBeast(float rangeMin, float rangeMax)
    {
        Beast[] orderdDescBeast = FindBeastOrderByDescRightSide;
        if(orderdDescBeast != null)
        {
            Beast[] findGroundBeast = orderdDescBeast
                                .Where(beast => beast.Stat.Role != eBeastRole.Fly &&
                                                rangeMin <= beast.transform.position.x &&
                                                beast.transform.position.x <= rangeMax)
                                .ToArray();

            if (findGroundBeast.Length != 0)
            {
                return findGroundBeast[0];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns beasts that are not escaping, have neither the Fly nor the Long role, and have x in
    /// [rangeMin, rangeMax], rightmost first.
    /// </summary>
    public Beast[] FindClosestTankerOrCloseRoleBeasts(float rangeMin, float rangeMax)
    {
        Beast[] orderdDescBeast = FindBeastOrderByDescRightSide;
        if (orderdDescBeast != null)
        { 
            Beast[] findBeasts = orderdDescBeast
                                .Where(beast => beast.Stat.Role != eBeastRole.Fly &&
                                                beast.Stat.Role != eBeastRole.Long &&
                                                rangeMin <= beast.transform.position.x  &&
                                                beast.transform.position.x <= rangeMax)
                                .ToArray();
            if (findBeasts.Length != 0)
            {
                // The input is already in descending x order and OrderByDescending is a stable
                // sort, so this sort keeps that order.
                Beast[] newOrder = findBeasts.OrderByDescending(beast => beast.transform.position.x).ToArray();
                return newOrder;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns every beast with x in [rangeMin, rangeMax], in list order, including escaping ones.
    /// </summary>
    public Beast[] FindBeastsInRange(float rangeMin, float rangeMax)
    {
        Beast[] beasts =  generateBeasts
                        .Where(beast => rangeMin <= beast.transform.position.x && beast.transform.position.x <= rangeMax)
                        .ToArray();

        if(beasts.Length == 0)
        {
            return null;
        }

        return beasts;
    }

    /// <summary>
    /// Returns beasts strictly left of comparePos.x, including escaping ones. A beast at exactly
    /// that x is returned neither here nor by FindRightSideBeastsByPos.
    /// </summary>
    public Beast[] FindLeftSideBeastsByPos(Vector3 comparePos)
    {
        Beast[] beasts = generateBeasts.Where(beast => beast.transform.position.x < comparePos.x).ToArray();
        if(beasts.Length == 0)
        {
            return null;
        }

        return beasts;
    }

    public Beast[] FindRightSideBeastsByPos(Vector3 comparePos)
    {
        Beast[] beasts = generateBeasts.Where(beast => beast.transform.position.x > comparePos.x).ToArray();
        if(beasts.Length == 0)
        {
            return null;
        }
        return beasts;
    }

    /// <summary>
    /// Checks whether the last digit of beastID minus 1000000 is 1. For example, 1000231 gives 231,
    /// remainder 1, so the result is true. A negative difference gives a remainder of zero or less
    /// in C#, so 999991 gives -9 and the result is false.
    /// </summary>
    public bool IsMutant(int beastID)
    {
        int InternalValue = 0;
        int RemainValue = beastID - 1000000;
        InternalValue = RemainValue % 10;

        if(InternalValue == 1)
        {
            return true;
        }
         
        return false;
    }

}
