/*
 * Runs the board. Start instantiates 100 Cell prefabs, placed in world space and switched off, and
 * deals three random pieces from the shapes table into the slots. A press on the collider picks a
 * slot by x; the piece then follows the pointer at full cell spacing, and on release it is either
 * placed or sent back. place fills the cells, clears full rows and columns, scores through the
 * listener and handles bombs in mode 2. It deals again once all three slots are empty and ends the
 * game when no remaining piece fits. An active cell is a filled one.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The board of 10 x 10 cells and the three slots under it. Pieces are dragged from the slots by
/// this object's collider, which covers them.
/// </summary>
public class BlockLayer : MonoBehaviour {
	/// <summary>
	/// 1 Classic, 2 Bomb, 3 Time.
	/// </summary>
	public static int mode = 1;

	public interface IBlockLayerListener {
		int BlockLayer_GetScore();

		void BlockLayer_AddScoreAndTime(int score, int time);

		void BlockLayer_GameOver();
	}

	const int SIZE = 10;
	const float CELL = 0.68f;
	/// <summary>
	/// Pieces waiting in a slot have their blocks spaced at half the cell size.
	/// </summary>
	const float SLOT = 0.34f;
	/// <summary>
	/// LEFT and TOP are the world x and y of cell [0,0]. Column j lies at LEFT + j * CELL and row i
	/// at TOP - i * CELL, so the board spans x -3.06..3.06 and y 3.26..-2.86.
	/// </summary>
	const float LEFT = -3.06f;
	const float TOP = 3.26f;
	/// <summary>
	/// The slot centres match OnMouseDown's split of the screen at x -1.2 and 1.2.
	/// </summary>
	static readonly float[] slotX = { -2.4f, 0f, 2.4f };
	/// <summary>
	/// A shape's index also names its block sprite, Blocks/ followed by the index.
	/// </summary>
	static readonly BData[] shapes = {
		new BData(new int[,] {{1}}),
		new BData(new int[,] {{1, 1}}),
		new BData(new int[,] {{1, 1, 1}}),
		new BData(new int[,] {{1, 1, 1, 1}}),
		new BData(new int[,] {{1, 1, 1, 1, 1}}),
		new BData(new int[,] {{1}, {1}}),
		new BData(new int[,] {{1}, {1}, {1}}),
		new BData(new int[,] {{1}, {1}, {1}, {1}}),
		new BData(new int[,] {{1}, {1}, {1}, {1}, {1}}),
		new BData(new int[,] {{1, 1}, {1, 1}}),
		new BData(new int[,] {{1, 1, 1}, {1, 1, 1}, {1, 1, 1}}),
		new BData(new int[,] {{1, 1}, {1, 0}}),
		new BData(new int[,] {{1, 1}, {0, 1}}),
		new BData(new int[,] {{0, 1}, {1, 1}}),
		new BData(new int[,] {{1, 0}, {1, 1}}),
		new BData(new int[,] {{1, 1, 1}, {1, 0, 0}, {1, 0, 0}}),
		new BData(new int[,] {{1, 1, 1}, {0, 0, 1}, {0, 0, 1}}),
		new BData(new int[,] {{0, 0, 1}, {0, 0, 1}, {1, 1, 1}}),
		new BData(new int[,] {{1, 0, 0}, {1, 0, 0}, {1, 1, 1}})
	};

	IBlockLayerListener blockLayerListener;
	Cell[,] cells = new Cell[SIZE, SIZE];
	int[] slotShapes = new int[3];
	GameObject[] pieces = new GameObject[3];
	/// <summary>
	/// dragging is the slot in hand, or -1 for none.
	/// </summary>
	int dragging = -1;
	/// <summary>
	/// Counts placements, in Bomb mode only, to time new bombs.
	/// </summary>
	int moves = 0;
	bool isOver = false;

	public void addBlockLayerListener(IBlockLayerListener blockLayerListener) {
		this.blockLayerListener = blockLayerListener;
	}

	void Start () {
		for (int i = 0; i < SIZE; i++) {
			for (int j = 0; j < SIZE; j++) {
				GameObject cellObject = Instantiate(Resources.Load<GameObject>("Cell"));
				cellObject.transform.parent = transform;
				cellObject.transform.position = new Vector3(LEFT + j * CELL, TOP - i * CELL, 0);
				cellObject.SetActive(false);
				cells[i, j] = cellObject.GetComponent<Cell>();
			}
		}
		newPieces();
	}

	void newPieces() {
		for (int s = 0; s < 3; s++) {
			// Random.Range with int bounds excludes the maximum, so any of the 19 shapes can come.
			slotShapes[s] = Random.Range(0, shapes.Length);
			pieces[s] = new GameObject("Piece");
			pieces[s].transform.parent = transform;
			int[,] matrix = shapes[slotShapes[s]].getMatrix();
			// foreach over a 2D array goes row by row, the same order layout uses, so child k is
			// the k-th 1 in reading order.
			foreach (int block in matrix) {
				if (block == 1) {
					GameObject blockObject = new GameObject("Block");
					blockObject.transform.parent = pieces[s].transform;
					blockObject.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Blocks/" + slotShapes[s]);
				}
			}
			backToSlot(s);
		}
	}

	void backToSlot(int s) {
		layout(s, SLOT);
		// Slots sit at the board object's y, with z -0.5, in front of the cells at 0.
		pieces[s].transform.position = new Vector3(slotX[s], transform.position.y, -0.5f);
	}

	/// <summary>
	/// Lays the blocks out around the piece's centre, spacing apart.
	/// </summary>
	void layout(int s, float spacing) {
		int[,] matrix = shapes[slotShapes[s]].getMatrix();
		int rows = matrix.GetLength(0), cols = matrix.GetLength(1), k = 0;
		for (int a = 0; a < rows; a++) {
			for (int b = 0; b < cols; b++) {
				if (matrix[a, b] == 1) {
					// The piece's centre is its origin. For example, a 1 by 3 row at CELL spacing
					// has its blocks at x -0.68, 0 and 0.68.
					pieces[s].transform.GetChild(k++).localPosition = new Vector3((b - (cols - 1) / 2f) * spacing, ((rows - 1) / 2f - a) * spacing, 0);
				}
			}
		}
	}

	Vector3 pointer() {
		Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		return new Vector3(p.x, p.y, -0.5f);
	}

	void OnMouseDown() {
		Vector3 p = pointer();
		// A press on a slot that has already been placed finds null and is ignored; so is any
		// press after the game is over.
		int s = p.x < -1.2f ? 0 : p.x < 1.2f ? 1 : 2;
		if (isOver || pieces[s] == null) {
			return;
		}
		dragging = s;
		// The piece is spread to full cell spacing so it matches the board while dragged, and the
		// pointer holds its centre.
		layout(s, CELL);
		pieces[s].transform.position = p;
	}

	void OnMouseDrag() {
		if (dragging >= 0) {
			pieces[dragging].transform.position = pointer();
		}
	}

	/// <summary>
	/// The piece goes where its top-left block lies nearest, if it fits there.
	/// </summary>
	void OnMouseUp() {
		if (dragging < 0) {
			return;
		}
		int s = dragging;
		dragging = -1;
		int[,] matrix = shapes[slotShapes[s]].getMatrix();
		Vector3 p = pointer();
		// The pointer holds the piece's centre, so half the piece's extent is taken off to reach
		// its top-left block. For example, a 2 by 2 piece dropped at x -2.72, y 2.92 gives i =
		// round((3.26 - 2.92 - 0.34) / 0.68) = 0 and j = round((-2.72 + 3.06 - 0.34) / 0.68) = 0.
		int i = Mathf.RoundToInt((TOP - p.y - (matrix.GetLength(0) - 1) * CELL / 2) / CELL);
		int j = Mathf.RoundToInt((p.x - LEFT - (matrix.GetLength(1) - 1) * CELL / 2) / CELL);
		if (fits(matrix, i, j)) {
			place(s, i, j);
		} else {
			backToSlot(s);
		}
	}

	bool fits(int[,] matrix, int i, int j) {
		for (int a = 0; a < matrix.GetLength(0); a++) {
			for (int b = 0; b < matrix.GetLength(1); b++) {
				// Only blocks marked 1 are tested. Bounds are checked before cells is indexed, and
				// landing on an active cell fails.
				if (matrix[a, b] == 1 && (i + a < 0 || i + a >= SIZE || j + b < 0 || j + b >= SIZE || cells[i + a, j + b].gameObject.activeSelf)) {
					return false;
				}
			}
		}
		return true;
	}

	void place(int s, int i, int j) {
		int[,] matrix = shapes[slotShapes[s]].getMatrix();
		Sprite sprite = Resources.Load<Sprite>("Blocks/" + slotShapes[s]);
		int blocks = 0;
		for (int a = 0; a < matrix.GetLength(0); a++) {
			for (int b = 0; b < matrix.GetLength(1); b++) {
				if (matrix[a, b] == 1) {
					cells[i + a, j + b].gameObject.SetActive(true);
					cells[i + a, j + b].setDrawable(sprite);
					blocks++;
				}
			}
		}
		// The drop point is kept before the piece is destroyed, so the floating score can start
		// there.
		Vector3 at = pieces[s].transform.position;
		Destroy(pieces[s]);
		pieces[s] = null;

		List<Cell> eaten = new List<Cell>();
		int lines = 0;
		// r serves both as a row and as a column index, so each pass checks row r and column r. A
		// cell in both a full row and a full column is eaten once, but both lines count.
		for (int r = 0; r < SIZE; r++) {
			bool row = true, column = true;
			for (int c = 0; c < SIZE; c++) {
				row &= cells[r, c].gameObject.activeSelf;
				column &= cells[c, r].gameObject.activeSelf;
			}
			for (int c = 0; c < SIZE; c++) {
				if (row && !eaten.Contains(cells[r, c])) eaten.Add(cells[r, c]);
				if (column && !eaten.Contains(cells[c, r])) eaten.Add(cells[c, r]);
			}
			lines += (row ? 1 : 0) + (column ? 1 : 0);
		}
		foreach (Cell cell in eaten) {
			cell.Eat();
			cell.gameObject.SetActive(false);
		}
		// Lines weigh quadratically. For example, 3 blocks that clear 2 lines give 3 * 10 + 100 *
		// 2 * 2 = 430.
		int score = blocks * 10 + 100 * lines * lines;
		// Lines add time only in mode 3, 5 for each line.
		int time = mode == 3 ? 5 * lines : 0;
		blockLayerListener.BlockLayer_AddScoreAndTime(score, time);
		AScore.make("AScore").Show(score, at);
		if (time > 0) {
			AScore.make("ATime").ShowTime(time);
		}

		if (mode == 2) {
			bool exploded = false;
			List<Cell> filled = new List<Cell>();
			// Any explosion ends the game before the move count or a new deal. Filled cells that
			// are not bombs are the candidates for a new bomb.
			foreach (Cell cell in cells) {
				if (cell.checkBombExplosive()) {
					cell.addBombEffect();
					exploded = true;
				} else if (cell.gameObject.activeSelf && !cell.IsBomb) {
					filled.Add(cell);
				}
			}
			if (exploded) {
				lose(Toast.Toast_Bomb);
				return;
			}
			moves++;
			// Every fifth placement in Bomb mode turns one random filled cell into a bomb, if any
			// cell is filled.
			if (moves % 5 == 0 && filled.Count > 0) {
				filled[Random.Range(0, filled.Count)].setBomb();
			}
		}

		if (pieces[0] == null && pieces[1] == null && pieces[2] == null) {
			newPieces();
		}
		if (!anyFits()) {
			lose(Toast.Toast_Out);
		}
	}

	bool anyFits() {
		for (int s = 0; s < 3; s++) {
			// k walks all 100 cells, with k / SIZE as the row and k % SIZE as the column; a null
			// slot skips the loop at once.
			for (int k = 0; pieces[s] != null && k < SIZE * SIZE; k++) {
				if (fits(shapes[slotShapes[s]].getMatrix(), k / SIZE, k % SIZE)) {
					return true;
				}
			}
		}
		return false;
	}

	void lose(string toast) {
		LoseGameOver();
		// The callback given to the toast shows GameOver with the listener's score at the time it
		// runs.
		Toast.make().Show(toast, () => {
			GameOver.make().Show(blockLayerListener.BlockLayer_GetScore());
		});
	}

	/// <summary>
	/// Stops the board and tells the listener that the game is over.
	/// </summary>
	public void LoseGameOver() {
		isOver = true;
		// Clearing dragging drops any piece in hand, so a later OnMouseUp returns without placing
		// it.
		dragging = -1;
		if (blockLayerListener != null) {
			blockLayerListener.BlockLayer_GameOver();
		}
	}
}
