/*
 * Despawns this object's transform back into the UIEffects pool when AnimationEnded is called.
 */
using PathologicalGames;
using UnityEngine;

public class BattleUIEffectEventHandler : MonoBehaviour
{
    public void AnimationEnded()
    {
        PoolManager.Pools["UIEffects"].Despawn(this.transform);
    }
}
