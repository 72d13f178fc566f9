// Stand-in for the two scripts of Unity's Standard Assets that the scene uses.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>Once stopTime is 0 or less, stops its object's particles and destroys the object.</summary>
    public class ParticleSystemDestroyer : MonoBehaviour
    {
        public float stopTime;

        void Update()
        {
            if (stopTime <= 0)
            {
                GetComponent<ParticleSystem>().Stop();
                Destroy(gameObject);
            }
        }
    }
}

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
    }
}
