/*
 * Awake publishes the component as instance. Start hands the shared AudioSource and this component
 * to every InDanger behaviour on the same Animator, so Start must run before those behaviours use
 * them. Reset stops whatever is playing.
 */
using UnityEngine;

namespace Behaviors
{
    public class Vitals_Audio : MonoBehaviour
    {
        public static Vitals_Audio instance;
        public AudioClip a_HeartRate, a_Flatline;
        private AudioSource Audio;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            Audio = GetComponent<AudioSource>();
            foreach (InDanger behaviour in GetComponent<Animator>().GetBehaviours<InDanger>())
            {
                behaviour.Audio = Audio;
                behaviour.v_Audio = this;
            }
        }

        public void Reset()
        {
            Audio.Stop();
        }
    }
}
