/*
 * Ends a level. The MoveCardsToFinishPosition coroutine slides every listed card, one after
 * another, to a finish point. It then plays the win sound, records the current level as passed
 * with three stars, moves the profile on to the next level and loads the map scene. Awake stores
 * the component in the static Instance, so the most recently awakened one is used.
 * ProfilesController and AudioController instances must already exist when the coroutine ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelsaVo
{
    public class GameplayController : MonoBehaviour
    {
        private static GameplayController instance;

        [SerializeField] private List<GameplayCard> cards;
        [Space]
        [SerializeField] private Transform finishPosition;

        public static GameplayController Instance { get => instance; set => instance = value; }
        public List<GameplayCard> Cards { get => cards; set => cards = value; }
        public Transform FinishPosition { get => finishPosition; set => finishPosition = value; }

        private void Awake()
        {
            Instance = this;
        }

        public IEnumerator MoveCardsToFinishPosition()
        {
            // Each card's move finishes before the next one starts, so the total time is
            // Cards.Count times CardMoveTime. An empty list skips straight to the win.
            for (int i = 0; i < Cards.Count; i++)
            {
                Vector3 startPosition = Cards[i].transform.position;
                float currentMoveTime = 0;
                while (currentMoveTime < Constants.CardMoveTime)
                {
                    currentMoveTime += Time.deltaTime;
                    // FinishPosition is read again every frame, so a finish point that moves is
                    // still followed. On the last frame t can pass 1 (for example 1.02), and Lerp
                    // clamps it, so the card ends exactly on the target.
                    Cards[i].transform.position = Vector3.Lerp(startPosition, FinishPosition.position, currentMoveTime / Constants.CardMoveTime);
                    yield return null;
                }
            }

            AudioController.Instance.PlaySound(AudioKey.LevelWon);

            Profile profile = ProfilesController.Instance.CurrentProfile;
            // The current level, for example 4, gets 3 stars and is flagged open, available and
            // passed, and SetLevelData saves. IncreaseLevel then makes level 5 current, opens it
            // and saves again.
            profile.SetLevelData(profile.GetCurrentLevel(), 3, true, true, true);
            profile.IncreaseLevel();

            ScenesController.LoadScene(Scenes.Map);
        }
    }
}
