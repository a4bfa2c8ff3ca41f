/*
 * Drives four lights from the audio output every frame. Sums of a few low bins from a 1024-bin
 * Hamming-window spectrum of channel 0 become each light's intensity, times 40. lig1 follows bins
 * 2 to 4; the others follow bins 11 to 16, 21 to 26 and 44 to 49, rising in pitch.
 */
using UnityEngine;

public class SoundSpectrumAnalyzer : MonoBehaviour 
{
		public Light lig1;
		public Light lig2;
		public Light lig3;
		public Light lig4;

		void Start() 
		{

		}

		void Update() 
		{

						float[] spectrum = AudioListener.GetSpectrumData(1024, 0, FFTWindow.Hamming);
						float kvant1 = (spectrum[3] + spectrum[4] + spectrum[2]);
						float kvant2 = (spectrum[11] + spectrum[12] + spectrum[13] + spectrum[14] + spectrum[15] + spectrum[16]);
						float kvant3 = (spectrum[21] + spectrum[22] + spectrum[23] + spectrum[24] + spectrum[25] + spectrum[26]);
						float kvant4 = (spectrum[44] + spectrum[45] + spectrum[46] + spectrum[47] + spectrum[48] + spectrum[49]);

						lig1.intensity = kvant1 * 40;
						lig2.intensity = kvant2 * 40;
						lig3.intensity = kvant3 * 40;
						lig4.intensity = kvant4 * 40;

				}
}
