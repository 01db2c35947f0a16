/*
 * Animates a bar's x or y scale to match a 0 to 100 percentage, leaving the other axes as they
 * are.
 */
using UnityEngine;
using DG.Tweening;

public class Progressor : MonoBehaviour {

    public enum ProgressorType { 
        Horizontal,
        Vertical
    }

    public Transform progressBar;
    public ProgressorType progressorType = ProgressorType.Horizontal;

    public void setProgress(float _progress) {

        // Out-of-range input is clamped, so 150 becomes scale 1 and -5 becomes 0; 40 tweens to 0.4
        // over 0.5 s.
        if (_progress < 0)
        {
            _progress = 0;
        }
        else if(_progress > 100)
        {
            _progress = 100;
        }

        // Killing first keeps a new value from fighting an unfinished tween.
        progressBar.transform.DOKill();

        if (progressorType == ProgressorType.Horizontal)
        {
            progressBar.transform.DOScaleX(_progress / 100, 0.5f);
        }
        else
        {
            progressBar.transform.DOScaleY(_progress / 100, 0.5f);
        }
    }
  

    /// <summary>
    /// Snaps the tracked axis to zero and the other two to one, without a tween.
    /// </summary>
    public void reset() {

        if (progressorType == ProgressorType.Horizontal)
        {
            progressBar.transform.localScale = new Vector3(0, 1, 1);
        }
        else
        {
            progressBar.transform.localScale = new Vector3(1, 0, 1);
        }

    }
}
