using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ticks the registered enemies while RunUpdate is set. Each EnemyAI adds itself to AllEnemies in
/// Start; killers remove it from all three lists before KillCharacter. Soldiers in
/// overrideUpdateOrder (turning to face a target, or in cover) are ticked every frame; the rest
/// share maxTicksPerFrame in turn, so a crowded level spreads its enemies over several frames.
/// </summary>
public class EnemiesManager : MonoBehaviour
{
    public static EnemiesManager instance;
    public static bool RunUpdate;

    public List<EnemyAI> AllEnemies = new List<EnemyAI>();
    public List<EnemyAI> overrideUpdateOrder = new List<EnemyAI>();
    /// <summary>
    /// The soldiers ticked this frame, rebuilt at the start of every Update.
    /// </summary>
    public List<EnemyAI> toTick = new List<EnemyAI>();
    public int maxTicksPerFrame = 10;

    private int nextIndex;

    /// <summary>
    /// The scene's manager. When the scene has none, one is made on first use.
    /// </summary>
    public static EnemiesManager GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<EnemiesManager>();

            if (instance == null)
            {
                instance = new GameObject("EnemiesManager").AddComponent<EnemiesManager>();
            }
        }

        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (!RunUpdate)
            return;

        // Destroyed soldiers compare equal to null.
        AllEnemies.RemoveAll(e => e == null);
        overrideUpdateOrder.RemoveAll(e => e == null);

        // EnemyAI adds itself to overrideUpdateOrder only once.
        toTick.Clear();
        toTick.AddRange(overrideUpdateOrder);

        // The others in turn, starting where the previous frame stopped.
        int count = AllEnemies.Count;
        int added = 0;
        for (int i = 0; i < count && added < maxTicksPerFrame; i++)
        {
            if (nextIndex >= count)
                nextIndex = 0;

            EnemyAI enemy = AllEnemies[nextIndex];
            nextIndex++;

            if (!toTick.Contains(enemy))
            {
                toTick.Add(enemy);
                added++;
            }
        }

        // A tick can kill a soldier and remove it from the lists, so work on a copy. Destroy waits
        // for the end of the frame, so none of them has become null here.
        EnemyAI[] ticking = toTick.ToArray();
        for (int i = 0; i < ticking.Length; i++)
        {
            if (ticking[i].gameObject.activeInHierarchy && toTick.Contains(ticking[i]))
            {
                ticking[i].Tick();
            }
        }
    }
}
