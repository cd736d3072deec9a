/*
 * Tracks one picture puzzle whose pieces are saved as PlayerPrefs flags keyed by piece index.
 * CheckPuzzle shows each collected piece and, once all are in, shows the claim button and moves
 * the share button aside. GivePuzzlePiece awards a random missing piece and refreshes the view.
 * ClaimReward clears every flag and pays 500 gold, so the puzzle can be collected again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleHandler : MonoBehaviour
{
    public static PuzzleHandler Instance;

    public GameObject[] Puzzle_1_Pieces;
    public GameObject Btn_ClaimReward;
    public Transform Btn_Share;

    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        CheckPuzzle();
    }

    /// <summary>
    /// PlayerPrefs is the only record of progress, and the piece objects are a view rebuilt from
    /// it. A key never written reads as 0, so that piece is hidden.
    /// </summary>
    public void CheckPuzzle()
    {
        for (int I = 0; I < Puzzle_1_Pieces.Length; I++)
        {
            if (PlayerPrefs.GetInt("Puzzle_1_Piece_" + I + "_Collected") == 1)
            {
                Puzzle_1_Pieces[I].SetActive(true);
            }
            else
            {
                Puzzle_1_Pieces[I].SetActive(false);
            }
        }

        if (CheckIfPuzzleComplete())
        {
            Btn_ClaimReward.SetActive(true);
            // Moves the share button left so it sits beside the claim button; when the claim
            // button is hidden, the share button is centred at x 0.
            Btn_Share.GetComponent<RectTransform>().anchoredPosition = new Vector2(-165, 100);
        }
        else
        {
            Btn_ClaimReward.SetActive(false);
            Btn_Share.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 100);
        }
    }

    public void GivePuzzlePiece()
    {
        bool PuzzleComplete = true;
        int PuzzleID = 0;
        // The int overload gives a value from 0 to Length - 1.
        PuzzleID = Random.Range(0, Puzzle_1_Pieces.Length);

        // A repeat pick falls back to the first uncollected piece. With 4 pieces and pieces 0 and
        // 2 collected, a draw of 2 gives piece 1. If every piece is collected, PuzzleComplete
        // stays true.
        if(PlayerPrefs.GetInt("Puzzle_1_Piece_" + PuzzleID + "_Collected")==1)
        {
            for(int i=0;i<Puzzle_1_Pieces.Length;i++)
            {
                if(PlayerPrefs.GetInt("Puzzle_1_Piece_" + i + "_Collected") == 0)
                {
                    PuzzleComplete = false;
                    PuzzleID = i;
                    break;
                }
            }
        }
        else
        {
            PuzzleComplete = false;
        }

        if(!PuzzleComplete)
        {
            PlayerPrefs.SetInt("Puzzle_1_Piece_" + PuzzleID + "_Collected", 1);

            ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Puzzle, Random.Range(10, 15), Puzzle_1_Pieces[PuzzleID].GetComponent<RectTransform>().position, null);
            Puzzle_1_Pieces[PuzzleID].GetComponent<UIScaler>().Pulse5();
            CheckPuzzle();

        }
        else
        {
            PlayerPrefs.SetInt("Puzzle_1_Completed", 1);
            Btn_ClaimReward.SetActive(true);
            Btn_Share.GetComponent<RectTransform>().anchoredPosition = new Vector2(-165, 100);
        }

        // Shown in both branches, including when no new piece was given.
        PopupHandler.Instance.ShowPuzzlePop();
    }

    /// <summary>
    /// Returns true for an empty piece array.
    /// </summary>
    public bool CheckIfPuzzleComplete()
    {
        bool PuzzleComplete = true;
        for (int i = 0; i < Puzzle_1_Pieces.Length; i++)
        {
            if (PlayerPrefs.GetInt("Puzzle_1_Piece_" + i + "_Collected") == 0)
            {
                PuzzleComplete = false;
                break;
            }
        }
        return PuzzleComplete;
    }

    public void ClaimReward()
    {
        Btn_ClaimReward.SetActive(false);
        //Reset puzzle pieces
        for (int i = 0; i < Puzzle_1_Pieces.Length; i++)
        {
            // Flags are cleared before CheckPuzzle so the refresh hides every piece and the claim
            // button.
            PlayerPrefs.SetInt("Puzzle_1_Piece_" + i + "_Collected", 0);
        }
        CheckPuzzle();

        GameManager.Instance.AddGold(500);
        PopupHandler.Instance.ShowPresentPopup(PresentHandler.PresentIds.Gold, "500 Gold!", -1);
        ParticleHandler.Instance.ShowParticles(ParticleHandler.sprites.Gold, Random.Range(10, 15), PopupHandler.Instance.PresentPopup_Image.rectTransform.position, GameManager.Instance.UI_Gold);
        SoundManager.Instance.playSingleShot(SoundManager.Instance.Sound_GetDiamonds);

    }


}
