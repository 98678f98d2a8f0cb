/// <summary>
/// A puzzle's data; its index in a machine is its position among that machine's puzzles, or -1 when
/// absent.
/// </summary>
public class PuzzleConfig {
    public string id;
    public string machineId;
    public int pieces;

    public static PuzzleConfig GetPuzzleById(string id) => DAO.Instance.data.Puzzles.Find(puzzle => puzzle.id == id);

    public static int GetPuzzleIndexInMachine(string machineId, string puzzleId) =>
        DAO.Instance.data.Puzzles.FindAll(puzzle => puzzle.machineId == machineId).FindIndex(puzzle => puzzle.id == puzzleId);
}
