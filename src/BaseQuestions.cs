using UnityEngine;

/// <summary>
/// The question base: Resources/questions.txt, one "question|ANSWER" a line.
/// </summary>
public class BaseQuestions : MonoBehaviour {

	/// <summary>
	/// Loads the base once, then puts a random question into Global.Question and Global.Answer.
	/// </summary>
	public void RandomQuestions()
	{
		if(Global.MassQuestions==null)
		{
			TextAsset BaseText = Resources.Load("questions") as TextAsset;
			Global.MassQuestions = BaseText.text.Split(new char[]{'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		}
		string[] question = Global.MassQuestions[Random.Range(0, Global.MassQuestions.Length)].Split('|');
		Global.Question = question[0];
		Global.Answer = question[1].Trim();
	}
}
