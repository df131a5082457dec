/*
 * On start, enables the timeline's PlayableDirector and hides the other timeline object; timeline
 * must carry a PlayableDirector.
 */
using UnityEngine;
using UnityEngine.Playables;

public class PlayerOtherCutscene : MonoBehaviour
{
    private PlayableDirector pd;
    public GameObject timeline;
    public GameObject Deativetimeline;

    void Start()
    {
        print("START");
        pd = timeline.GetComponent<PlayableDirector>();
        pd.enabled = true;
        Deativetimeline.gameObject.SetActive(false);
    }
}
