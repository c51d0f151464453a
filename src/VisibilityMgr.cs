/*
 * Shows and hides groups of scene renderers and switches the skybox as the player moves between
 * track areas, driven by named notifications. Awake sets the starry skybox and registers for
 * eleven notification names, each matching a handler method below. Start then hides the
 * underwater, marine-animal and inner second-cave objects, so the scene begins in its outdoor
 * state. Most handlers come in enter/exit pairs that flip the same renderer groups on and off.
 * Entering the second cave also rolls for the yeti and posts the outcome.
 */
using UnityEngine;

[System.Serializable]
public class VisibilityMgr : MonoBehaviour
{
    /// <summary>
    /// Skybox materials: stars is used from Awake and after leaving the crystal cave, water while
    /// inside it.
    /// </summary>
    public Material stars = null;
    public Material water = null;

    /// <summary>
    /// Renderer groups toggled by the handlers; each is dereferenced without a null check, so all
    /// must be assigned.
    /// </summary>
    public GameObject MountainGO = null;
    public GameObject marineAnimalsGO = null;
    public GameObject aquaMidGO = null;
    public GameObject aquaMainGO = null;
    public GameObject caveTwoInnerGO = null;
    public GameObject caveTwoOuterGO = null;
    public GameObject yetiGO = null;
    public GameObject billboardsGO = null;

    public virtual void Awake()
    {
        RenderSettings.skybox = stars;
        NotificationCenter.DefaultCenter().AddObserver(this, "EnteringAquaTunnel");
        NotificationCenter.DefaultCenter().AddObserver(this, "ExitingAquaTunnel");
        NotificationCenter.DefaultCenter().AddObserver(this, "EnteringCrystalCave");
        NotificationCenter.DefaultCenter().AddObserver(this, "ExitingCrystalCave");
        NotificationCenter.DefaultCenter().AddObserver(this, "EnteringAquaTrack");
        NotificationCenter.DefaultCenter().AddObserver(this, "LeavingAquaTrack");
        NotificationCenter.DefaultCenter().AddObserver(this, "ApproachingCave2");
        NotificationCenter.DefaultCenter().AddObserver(this, "AwayFromCave2");
        NotificationCenter.DefaultCenter().AddObserver(this, "EnteringCave1");
        NotificationCenter.DefaultCenter().AddObserver(this, "EnteringCave2");
        NotificationCenter.DefaultCenter().AddObserver(this, "ExitingCave2");
    }

    public virtual void Start()
    {
        // Only outdoor geometry is left rendering; caveTwoOuterGO, MountainGO and billboardsGO
        // keep their authored state. GetComponentsInChildren without arguments skips inactive
        // children, so renderers under disabled objects are left unchanged here and in every
        // handler.
        foreach (SkinnedMeshRenderer smr in marineAnimalsGO.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            smr.enabled = false;
        }

        foreach (MeshRenderer mr in aquaMainGO.GetComponentsInChildren<MeshRenderer>())
        {
            mr.enabled = false;
        }

        foreach (MeshRenderer mr in aquaMidGO.GetComponentsInChildren<MeshRenderer>())
        {
            mr.enabled = false;
        }

        foreach (MeshRenderer mr in caveTwoInnerGO.GetComponentsInChildren<MeshRenderer>())
        {
            mr.enabled = false;
        }

        // The yeti renderer is taken from yetiGO itself, not its children, and this line throws if
        // yetiGO has no SkinnedMeshRenderer.
        yetiGO.GetComponent<SkinnedMeshRenderer>().enabled = false;
    }

    public virtual void EnteringCave2()
    {
        foreach (MeshRenderer mr in caveTwoInnerGO.GetComponentsInChildren<MeshRenderer>())
        {
            mr.enabled = true;
        }

        foreach (SkinnedMeshRenderer smr in caveTwoInnerGO.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            smr.enabled = true;
        }

        // Random.value lies in [0, 1], so the yeti shows about three times in four: a roll of 0.75
        // shows it, 0.76 hides it. Listeners learn which happened through YetiOn or YetiOff.
        if (Random.value <= 0.75)
        {
            yetiGO.GetComponent<SkinnedMeshRenderer>().enabled = true;
            NotificationCenter.DefaultCenter().PostNotification(this, "YetiOn");
        }
        else
        {
            NotificationCenter.DefaultCenter().PostNotification(this, "YetiOff");
            yetiGO.GetComponent<SkinnedMeshRenderer>().enabled = false;
        }
    }

    public virtual void ExitingCave2()
    {
        foreach (MeshRenderer mr in caveTwoInnerGO.GetComponentsInChildren<MeshRenderer>())
        {
            mr.enabled = false;
        }

        foreach (SkinnedMeshRenderer smr in caveTwoInnerGO.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            smr.enabled = false;
        }
        // YetiOff is posted on every exit, whether or not the yeti was shown.
        NotificationCenter.DefaultCenter().PostNotification(this, "YetiOff");
    }

    public virtual void ApproachingCave2()
    {
        foreach (MeshRenderer mr in caveTwoOuterGO.GetComponentsInChildren<MeshRenderer>())
        {
            mr.enabled = true;
        }
    }

    public virtual void AwayFromCave2()
    {
        foreach (MeshRenderer mr in caveTwoOuterGO.GetComponentsInChildren<MeshRenderer>())
        {
            mr.enabled = false;
        }
    }

    /// <summary>
    /// Has the same effect on the outer second cave as AwayFromCave2.
    /// </summary>
    public virtual void EnteringCave1()
    {
        foreach (MeshRenderer mr in caveTwoOuterGO.GetComponentsInChildren<MeshRenderer>())
        {
            mr.enabled = false;
        }
    }

    public virtual void EnteringAquaTunnel()
    {
        Vector3 position = billboardsGO.transform.position;
        // Billboards are moved 100 units down instead of having their renderers disabled.
        // ExitingAquaTunnel sets y to 0 rather than to a saved value, so any other starting height
        // is lost after one round trip.
        position.y = -100f;
        billboardsGO.transform.position = position;

        // Swaps the mountain scenery for the underwater scene; ExitingAquaTunnel reverses each of
        // these steps, leaving aquaMidGO untouched.
        foreach (MeshRenderer mr in MountainGO.GetComponentsInChildren<MeshRenderer>())
        {
            mr.enabled = false;
        }

        foreach (SkinnedMeshRenderer smr in MountainGO.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            smr.enabled = false;
        }

        foreach (SkinnedMeshRenderer smr in marineAnimalsGO.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            smr.enabled = true;
        }

        foreach (MeshRenderer mr in aquaMainGO.GetComponentsInChildren<MeshRenderer>())
        {
            mr.enabled = true;
        }
    }

    public virtual void ExitingAquaTunnel()
    {
        Vector3 position = billboardsGO.transform.position;
        position.y = 0;
        billboardsGO.transform.position = position;

        foreach (MeshRenderer mr in MountainGO.GetComponentsInChildren<MeshRenderer>())
        {
            mr.enabled = true;
        }

        foreach (SkinnedMeshRenderer smr in MountainGO.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            smr.enabled = true;
        }

        foreach (SkinnedMeshRenderer smr in marineAnimalsGO.GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            smr.enabled = false;
        }

        foreach (MeshRenderer mr in aquaMainGO.GetComponentsInChildren<MeshRenderer>())
        {
            mr.enabled = false;
        }
    }

    /// <summary>
    /// Restores the skybox that Awake set.
    /// </summary>
    public virtual void ExitingCrystalCave()
    {
        RenderSettings.skybox = stars;
    }

    public virtual void EnteringCrystalCave()
    {
        RenderSettings.skybox = water;
    }

    public virtual void EnteringAquaTrack()
    {
        // aquaMidGO is switched only by this pair and by Start, independently of the tunnel
        // handlers.
        foreach (MeshRenderer mr in aquaMidGO.GetComponentsInChildren<MeshRenderer>())
        {
            mr.enabled = true;
        }
    }

    public virtual void LeavingAquaTrack()
    {
        foreach (MeshRenderer mr in aquaMidGO.GetComponentsInChildren<MeshRenderer>())
        {
            mr.enabled = false;
        }
    }
}
