using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a machine's puzzle (numbered from 1) with its granted pieces, and marks them seen.
/// </summary>
public class PopupPuzzleGalleryController : PopupBaseController {
    [SerializeField] Text pieces;

    public void Init(string machineId, int puzzleNumber) {
        PuzzleConfig puzzle = DAO.Instance.data.Puzzles.FindAll(p => p.machineId == machineId)[puzzleNumber - 1];
        int granted = PlayerManager.Instance.GetGrantedPuzzlePiecesAmount(puzzle.id);
        pieces.text = string.Format(LocalizationManager.Instance.GetLocalizationText("popup_puzzle_gallery_pieces"), puzzleNumber, granted, puzzle.pieces);
        for (int i = 0; i < granted; i++) {
            PlayerManager.Instance.MarkPuzzlePieceAsSeen(puzzle.id, i);
        }
    }
}
