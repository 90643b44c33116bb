using UnityEngine;

/// <summary>
/// Destroys its object lifeTime seconds after it starts; scales an effect with its particles.
/// </summary>
public class ParticleAutoDestruction : MonoBehaviour
{
    /// <summary>
    /// Seconds the object lives, counted from Start, so a value set just after AddComponent counts.
    /// </summary>
    public float lifeTime;

    void Start()
    {
        Destroy(gameObject, lifeTime);
    }

    /// <summary>
    /// Multiplies the object's scale and the start size and start speed of every particle system
    /// on it and its children, inactive ones too.
    /// </summary>
    public static void ScaleParticleSystem(GameObject go, float scale)
    {
        go.transform.localScale *= scale;
        foreach (ParticleSystem ps in go.GetComponentsInChildren<ParticleSystem>(true))
        {
            ps.startSize *= scale;
            ps.startSpeed *= scale;
        }
    }

    public void ScaleParticleSystem(float scale)
    {
        ScaleParticleSystem(gameObject, scale);
    }
}
