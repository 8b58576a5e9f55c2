/// <summary>
/// The slot machine's pay data: symbol count, the 20 pay lines and the pay table.
/// </summary>
public static class PayData {

	public const int totalSymbols = 8;

	/// <summary>
	/// For each pay line, the row (0 to 2, 1 in the middle) that it takes on each of the 5 reels.
	/// </summary>
	public static readonly int[,] line = new int[20, 5] {
		{1,1,1,1,1}, {0,0,0,0,0}, {2,2,2,2,2}, {0,1,2,1,0}, {2,1,0,1,2},
		{0,0,1,0,0}, {2,2,1,2,2}, {1,2,2,2,1}, {1,0,0,0,1}, {1,0,1,0,1},
		{1,2,1,2,1}, {0,1,0,1,0}, {2,1,2,1,2}, {1,1,0,1,1}, {1,1,2,1,1},
		{0,1,1,1,0}, {2,1,1,1,2}, {0,2,0,2,0}, {2,0,2,0,2}, {0,2,2,2,0}
	};

	/// <summary>
	/// For each symbol, the pay for 1 to 5 of a kind on a line.
	/// </summary>
	public static readonly int[,] table = new int[totalSymbols, 5] {
		{0, 0, 5, 25, 100}, {0, 0, 5, 30, 120}, {0, 0, 10, 40, 150}, {0, 0, 10, 50, 200},
		{0, 0, 15, 75, 250}, {0, 0, 20, 100, 400}, {0, 2, 25, 125, 750}, {0, 5, 50, 250, 1000}
	};
}
