/*
 * Plays a teaser sequence. Each message is typed into msg with a typing loop and its voice clip
 * and held for 2 s; after the last one, the page returns to the map.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class NextAppControll : UIController {

	public Text msg;

	public AudioClip bgMusic;

	private string[] m_msgs = {
		"Next on Cheerleader's Revenge.",
		"Haley, why are you coming back to training? The doctor said you need to take 3 months rest!",
		"The video monitor caught Evelyn doing something to my training shoes just before the rehearsal. I think it has something to do with my injury. ",
		"Happy birthday Jason! I have a special gift for you!",
		"Evelyn, is that you? OMG, I can't believe it!",
		"More drama of the cheerleader story will be revealed, stay tuned for our next app!",
	};

	public AudioClip[] voices;

	protected override void InitLevel ()
	{
		StartCoroutine (ShowMsg ());
	}

	IEnumerator ShowMsg () {
		int showIndex = 0;
		// Stops at the shorter of m_msgs and voices, so extra entries in either array are skipped.
		while (showIndex < m_msgs.Length && showIndex < voices.Length) {
			msg.text = string.Empty;
			// Typing takes 0.06 s per character, so a 50-character line takes 3 s. OnStart reads
			// showIndex before it is incremented, so each voice matches its line.
			yield return msg.DOText(m_msgs[showIndex], m_msgs[showIndex].Length * 0.06f).SetEase(Ease.Linear).OnStart(()=>{
				AudioManager.Instance.PlayMusic("UI/typing", 1, true, false);
				AudioManager.Instance.PlaySoundEffect(voices[showIndex]);
			}).OnComplete(()=>{
				AudioManager.Instance.StopMusicByPath("UI/typing");
			}).WaitForCompletion();
			yield return new WaitForSeconds(2);
			showIndex++;
		}
		backToMap (false);
	}
}
