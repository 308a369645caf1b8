/// <summary> 비스트 ID 별 새끼 오브젝트 풀 자리 (GameHost.BeastBabyObjPool) </summary>
public class GameObjectPool
{
}
