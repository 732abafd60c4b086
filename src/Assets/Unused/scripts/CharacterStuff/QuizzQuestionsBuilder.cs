using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class QuizzQuestionsBuilder {

	/// <summary>
	/// The manager moves the cursor as if these sit in a 2x2 grid, A B over C D.
	/// </summary>
	public enum Answers {
		AnswerA,
		AnswerB,
		AnswerC,
		AnswerD
	}

	public enum Rewards {
		Potion,
		RunAway,
		HealthUpgrade,
		AttackUpgrade
	}

	public string Title = "Question ";
	//dialog for intro.
	public List<DialogBuilder> IntroDialog = new List<DialogBuilder>();
	//if empty, every answer counts as wrong.
	public Answers[] CorrectAnswers;
	//Question itself.
	public string QuestionLine1;
	public string QuestionLine2;	
	//rectangles for the question and answers.
	public Rect Line1Rect;
	/// <summary>
	/// Drawn as given, not offset by the manager's BaseRect, so they stay put while the screen
	/// slides.
	/// </summary>
	public Rect Line2Rect;
	/// <summary>
	/// Each answer's own Answer value must equal its slot, since the cursor and colours are matched
	/// by that value.
	/// </summary>
	public QuizzAnswersBuilder AnswerA;	
	public QuizzAnswersBuilder AnswerB;
	public QuizzAnswersBuilder AnswerC;
	public QuizzAnswersBuilder AnswerD;	
	//dialog for each answer(and rewards/penalization)
	public List<DialogBuilder> AnswerDialogA = new List<DialogBuilder>();	
	public List<DialogBuilder> AnswerDialogB = new List<DialogBuilder>();
	public List<DialogBuilder> AnswerDialogC = new List<DialogBuilder>();
	public List<DialogBuilder> AnswerDialogD = new List<DialogBuilder>();	
	//won cash counted for success in the question.
	public int CorrectAnswerCash;
	//possible reward effect for the question.
	public Rewards Reward;
}
