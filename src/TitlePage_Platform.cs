using UniRx;

#if UNITY_EDITOR && !ENABLE_DEBUG_UI && MANSION_CLIENT 
public class TitlePage_Mobile : TitlePage
{
    public TitlePage_Mobile(App app) : base(app)
    {
    }
}
#else
public class TitlePage_Mobile : TitlePage
{
    public TitlePage_Mobile(App app) : base(app)
    {
    }
}
#endif


#if UNITY_EDITOR && !MANSION_CLIENT
public class TitlePage_Unity : TitlePage
{
    public TitlePage_Unity(App app) : base(app)
    {
    }
}
#else
public class TitlePage_Unity : TitlePage
{
    public TitlePage_Unity(App app) : base(app)
    {
    }
}
#endif
