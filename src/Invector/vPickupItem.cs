/*
 * A trigger-based pickup that, when the Player enters it, hides its renderers, plays a sound,
 * spawns a particle object and removes itself once the sound ends.
 */
using UnityEngine;

namespace Invector
{
    public class vPickupItem : MonoBehaviour
    {
        private AudioSource _audioSource;
        public AudioClip _audioClip;
        public GameObject _particle;
        
        void Start()
        {
            _audioSource = this.GetComponent<AudioSource>();
        }

        void OnTriggerEnter(Collider other)
        {
            // The isPlaying check ignores repeat triggers while the pickup sound is still playing.
            if (other.tag.Equals("Player") && !_audioSource.isPlaying)
            {
                var objs = GetComponentsInChildren<Renderer>();
                foreach (var renderer in objs)
                {
                    renderer.enabled = false;
                }
                _audioSource.PlayOneShot(_audioClip);
                // Destruction waits for the clip's length so the sound can finish playing.
                Destroy(this.gameObject, _audioClip.length);
                Instantiate(_particle, this.transform.position, this.transform.rotation);
            }
        }
    }
}
