/*
 * Sets a scrollbar's starting position from the profile's progress and keeps the left and right
 * button sprites in line with that position. Start divides the highest open level, less one, by
 * the levels per world, and picks a sheet index and scroll value for each result. NextSheet and
 * PastSheet move the bar by _step, and CheckSheet re-applies the sprites every frame.
 */
using MelsaVo;
using UnityEngine;
using UnityEngine.UI;

public class ScrollButton : MonoBehaviour
{
    private int _idSheet = 0;
    [SerializeField] private int _maxPicture;
    [SerializeField] private float _step;
    [SerializeField] private Sprite _leftOnSprite;
    [SerializeField] private Sprite _leftOffSprite;
    [SerializeField] private Sprite _rightOnSprite;
    [SerializeField] private Sprite _rightOffSprite;
    [SerializeField] private Button _nextButton;
    [SerializeField] private Button _pastButton;
    [SerializeField] private GameObject[] _picture;
    [SerializeField] private Scrollbar _scrollbar;


    /// <summary>
    /// _idSheet is set only in Start; moving the scrollbar afterwards does not change it.
    /// </summary>
    public int IdSheet { get => _idSheet;}
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("ProfilesController.Instance.CurrentProfile.GetCurrentLevel()-" +
            $"1 {(ProfilesController.Instance.CurrentProfile.
            GetMaximumOpenLevel() - 1) / Game.Instance.LevelInWorldCount}");
        // With 10 levels per world, a highest open level of 21 gives (21 - 1) / 10 = 2, which
        // selects sheet 1 at 0.27. Results above 5 match no case and leave the defaults.
        switch ((ProfilesController.Instance.CurrentProfile.
            GetMaximumOpenLevel() - 1) / Game.Instance.LevelInWorldCount)
        {
            case 0:
                _idSheet = 0;
                _scrollbar.value = 0;
                
                // Case 0 returns instead of breaking; nothing follows the switch, so both end the
                // same way.
                return;
            case 1:
                _idSheet = 0;
                _scrollbar.value = 0;
                break;
            case 2:
                _pastButton.image.sprite = _leftOnSprite;
                _idSheet = 1;
                _scrollbar.value = 0.27f;

                break;
            case 3:
                _pastButton.image.sprite = _leftOnSprite;
                _idSheet = 2;
                _scrollbar.value = 0.64f;

                break;
            case 4:
                _pastButton.image.sprite = _leftOnSprite;
                _nextButton.image.sprite = _rightOffSprite;
                _idSheet = 3;
                _scrollbar.value = 1;
                break;
            case 5:
                _pastButton.image.sprite = _leftOnSprite;
                _nextButton.image.sprite = _rightOffSprite;
                _idSheet = 4;
                _scrollbar.value = 1;
                break;
        }    
           
    }
    // Update is called once per frame
    void Update()
    {
        CheckSheet();
    }

    public void NextSheet()
    {
        _pastButton.image.sprite = _leftOnSprite;

        // Scrollbar clamps value to 0 to 1, so a step that would pass the end stops at 1.
        if (_scrollbar.value < 1)
        {
            _scrollbar.value += _step;
        }

        if (_scrollbar.value>0.99)
        {
            _nextButton.image.sprite = _rightOffSprite;
        }
    }
    public void PastSheet()
    {
        _nextButton.image.sprite = _rightOnSprite;

        if (_scrollbar.value > 0)
        {
            _scrollbar.value -= _step;
        }

        if (_scrollbar.value < 0.1f)
        {
            _pastButton.image.sprite = _leftOffSprite;
        }
    }
    private void CheckSheet()
    {
        // This runs every frame, so its ranges set the final sprites over the button handlers. A
        // value on a boundary such as 0.05, or between 0.74 and 0.9 for the left button, keeps the
        // sprite set last.
        if (_scrollbar.value < 0.05f )
        {
            _pastButton.image.sprite = _leftOffSprite;
        }
        if (_scrollbar.value > 0.05f  && _scrollbar.value < 0.74 )
        {
            _pastButton.image.sprite = _leftOnSprite;
        }
        if (_scrollbar.value > 0.74f && _scrollbar.value < 0.9f)
        {
            _nextButton.image.sprite = _rightOnSprite;
        }
        if (_scrollbar.value > 0.9f)
        {
            _nextButton.image.sprite = _rightOffSprite;
            _pastButton.image.sprite = _leftOnSprite;
        }

    }

}
