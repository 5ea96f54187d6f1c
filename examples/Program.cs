/*
 * Plays a round from standard input, one line of input at a time (see Board), printing a status
 * line after each, and the final score and time once the round is over.
 */
using System;

Board.Build ();
string line;
while ((line = Console.ReadLine ()) != null) {
	if (line.Trim () == "") {
		continue;
	}
	Board.Play (line);
	Console.WriteLine (Board.Status ());
	if (GameManager.gameover) {
		ScoreHandler scoreHandler = new ScoreHandler ();
		Console.WriteLine ("final score {0} time {1}", scoreHandler.getScore (), scoreHandler.getTime ());
		break;
	}
}
