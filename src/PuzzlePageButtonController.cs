/*
 * Marks a page button as having new content when a puzzle piece is granted for the puzzle at that
 * page, and clears the mark once the puzzle has no unseen pieces left. It subscribes to
 * PlayerManager only after initialization is ready and unsubscribes on destroy.
 */
using System.Collections;
using UnityEngine;

public class PuzzlePageButtonController : PageButtonController
{
    private IEnumerator Start()
    {
        while (!InitializationManager.Instance.IsReady())
        {
            yield return null;
        }
        PlayerManager.Instance.OnNewPuzzlePieceGranted += PlayerManager_Instance_OnNewPuzzlePieceGranted;
        PlayerManager.Instance.OnPuzzlePieceMarkedAsSeen += PlayerManager_Instance_OnPuzzlePieceMarkedAsSeen;
    }

    private void PlayerManager_Instance_OnPuzzlePieceMarkedAsSeen(string puzzleId, int index)
    {
        if (!PlayerManager.Instance.AreAnyUnseenPuzzlePieceInPuzzle(puzzleId))
        {
            HideNewContent();
        }
    }

    private void PlayerManager_Instance_OnNewPuzzlePieceGranted(string puzzleId, int index)
    {
        PuzzleConfig puzzle = PuzzleConfig.GetPuzzleById(puzzleId);
        // Positions in the machine are zero-based and pages are one-based, so a puzzle at index 2
        // marks page 3.
        int puzzleNum = PuzzleConfig.GetPuzzleIndexInMachine(puzzle.machineId, puzzleId) + 1;
        if (pageNum == puzzleNum)
        {
            ShowNewContent();
        }
    }

    private void OnDestroy()
    {
        if(PlayerManager.Instance != null)
        {
            PlayerManager.Instance.OnNewPuzzlePieceGranted -= PlayerManager_Instance_OnNewPuzzlePieceGranted;
            PlayerManager.Instance.OnPuzzlePieceMarkedAsSeen -= PlayerManager_Instance_OnPuzzlePieceMarkedAsSeen;
        }
    }
}
