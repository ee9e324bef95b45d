/*
 * Plays named sound effects through one SE AudioSource and sets BGM, SE and wind levels on an
 * AudioMixer through its exposed parameters.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundsManager : MonoBehaviour {

    public GameObject Audio_SE;
    public GameObject Audio_BGM;
    public AudioMixer mixer;

	AudioSource audioSource_SE;
    AudioSource audioSource_BGM;

    //オーディオクリップ格納
    public AudioClip piro;
	public AudioClip piroro;
	public AudioClip poro;
	public AudioClip hit;
	public AudioClip teteden;

	// Use this for initialization
	void Awake () {
		audioSource_SE = Audio_SE.GetComponent<AudioSource> ();
        audioSource_BGM = Audio_BGM.GetComponent<AudioSource>();
    }
	
	//効果音ファイルを文字から代入する
	public void SoundEffectPlay(string clip){

		// An unknown name falls to default and plays nothing.
		switch (clip) {
		case "piro":
			audioSource_SE.PlayOneShot (piro);
			break;

		case "piroro":
			audioSource_SE.PlayOneShot (piroro);
			break;

		case "poro":
			audioSource_SE.PlayOneShot (poro);
			break;

		case "hit":
			audioSource_SE.PlayOneShot (hit);
			break;

		case "teteden":
			audioSource_SE.PlayOneShot (teteden);
			break;

		default:
			break;

		}
	}

	//ボリューム操作
	public void VolumeChange(float bgm, float se){
        mixer.SetFloat("_BGM", bgm);
        mixer.SetFloat("_SE", se);
        // Wind follows the SE value, so the SE slider controls both.
        mixer.SetFloat("_Wind", se);
	}

    public void StopAudio(){
        // -80 dB is the mixer's floor, so BGM and wind go silent; SE is left as it was.
        mixer.SetFloat("_BGM", -80f);
        mixer.SetFloat("_Wind", -80f);
    }

    public void PitchChange(float p){
        // Affects only the BGM source.
        audioSource_BGM.pitch = p;
    }

}
