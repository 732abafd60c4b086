/*
 * Serializable data for one quiz answer: its text, its on-screen rect, the cursor position and its
 * answer value.
 */
using UnityEngine;

[System.Serializable]
public class QuizzAnswersBuilder {
	public string AnswerString;
	public Rect Rect4Answer = new Rect();
	public Vector2 Pos4Cursor = new Vector2();
	public QuizzQuestionsBuilder.Answers Answer;
}
