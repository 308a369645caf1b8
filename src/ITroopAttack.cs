/*
 * Troop attack that runs as a coroutine through ExecuteAttack.
 */
using System.Collections;

public interface ITroopAttack
{
    IEnumerator ExecuteAttack();
}
