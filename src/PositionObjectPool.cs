using UnityEngine;

/// <summary>
/// 보상, 화살, 히트 이펙트 등, 해당 위치에서 생성되어야 하는 오브젝트를 풀링하는 객체 풀
/// </summary>
public class PositionObjectPool<T> : MonoBehaviour where T : MonoBehaviour
{
    private ObjectPool<T> positionObjectPool;

    public int AllCount
    {
        get
        {
            return positionObjectPool.AllCount;
        }
    }

    public int ActiveCount
    {
        get
        {
            return positionObjectPool.ActiveCount;
        }
    }

    /// <summary> firstCount : 초기 생성 카운 | allocCount : 부족할 때 생성 카운트</summary>
    public void Initialize(T battleObj, short firstCount, short allocCount)
    {
        // 생성 로직
        positionObjectPool = new ObjectPool<T>(firstCount, allocCount, () =>
        {
            // Clones are parented under the pool and start inactive; PopObj is what activates
            // them.
            var temporalGameObject = Instantiate(battleObj.gameObject);
            temporalGameObject.transform.SetParent(transform);
            temporalGameObject.transform.localPosition = transform.localPosition;
            T t = temporalGameObject.GetComponent<T>();
            temporalGameObject.SetActive(false);
            return t;
        });
    }

    /// <summary> 활성화 </summary>
    public virtual T PopObj(Vector2 spawnPos)
    {
        // Initialize must run first, since the pool does not exist until then.
        var target = positionObjectPool.Pop();
        // The position is set before activation, so OnEnable on the target already sees the spawn
        // position.
        target.transform.position = spawnPos;
        target.gameObject.SetActive(true);
        return target;
    }

    /// <summary> 비활성화 </summary>
    public virtual void PushObj(T target)
    {
        // The target is deactivated before it goes back to the pool.
        target.gameObject.SetActive(false);
        positionObjectPool.Push(target);
    }

    private void OnDestroy()
    {

    }
}
