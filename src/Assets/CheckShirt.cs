using MelsaVo;
using UnityEngine;

public class CheckShirt : MonoBehaviour
{
    [SerializeField] GameObject shirt;
    [SerializeField] GameObject value;
    GameplayCard gameplayCard;

    // Start is called before the first frame update
    void Start()
    {
        gameplayCard = GetComponent<GameplayCard>();
        CheckState();
    }

    // Update is called once per frame
    void Update()
    {
        CheckState();
    }

    void CheckState()
    {
        shirt.SetActive(!gameplayCard.IsActive);
        value.SetActive(gameplayCard.IsActive);
    }
}
