/*
 * Picks one of four sprites at random when the object starts and shows it on the attached Image.
 * The choice is made only once, in Start, and is never changed afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimScreenHeartbeat : MonoBehaviour
{
    [SerializeField]
    Sprite[] _spriteScreenHeartbeat;

    Image _image;
    
    
    void Start()
    {
        _image = GetComponent<Image>();
        ChangeSprite();
    }

    void ChangeSprite()
    {
        // Random.Range with int arguments excludes the upper bound, so _raffle is 0 to 3 and
        // _spriteScreenHeartbeat needs at least four entries.
        int _raffle = Random.Range(0, 4);
        if(_raffle == 0)
        {
            _image.sprite = _spriteScreenHeartbeat[0];
        }else if(_raffle == 1)
        {
            _image.sprite = _spriteScreenHeartbeat[1];
        }else if(_raffle == 2)
        {
            _image.sprite = _spriteScreenHeartbeat[2];
        }else if(_raffle == 3)
        {
            _image.sprite = _spriteScreenHeartbeat[3];
        }
    }
}
