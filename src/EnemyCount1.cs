/// <summary>
/// The second kill-all objective of a level: gunners, field guns and tanks, killed by bullets and
/// rockets. It counts as EnemyCount does, under its own Instance.
/// </summary>
public class EnemyCount1 : EnemyCount
{
    public static new EnemyCount1 Instance;

    protected override void SetInstance()
    {
        Instance = this;
    }
}
