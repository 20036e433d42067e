// Stand-in for Unity's built-in components: Animator (keeps its parameters; the host gives it its state
// machine behaviours), AudioSource (keeps what was asked, plays nothing), Camera, Canvas, Rigidbody,
// Collider (a box), NavMeshAgent, and the assets AudioClip and Sprite.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class Sprite : Object { }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> parameters = new Dictionary<string, float>();
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        /// <summary>
        /// A trigger stays set here, since nothing consumes it; in Unity a transition that uses it
        /// resets it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = 1;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;

        public bool GetBool(string name) => GetFloat(name) != 0;
        public float GetFloat(string name) => parameters.TryGetValue(name, out float v) ? v : 0;
        public int GetInteger(string name) => (int)GetFloat(name);

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour => behaviours.OfType<T>().ToArray();
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1, pitch = 1;
        public AudioClip lastOneShot;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        /// <summary>
        /// The delay is ignored here, unlike Unity, which starts the clip after delay seconds.
        /// </summary>
        public void PlayDelayed(float delay) => isPlaying = true;
        public void PlayOneShot(AudioClip shot) => lastOneShot = shot;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Canvas : Behaviour { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
    }
}
