using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScaleSavantGame : MonoBehaviour
{
    public AudioClip[] pitchSequences; // Array to store the sequences of pitch tones
    public string[] correctSyllables; // Array to store the correct solfege syllables for each sequence

    public Text correctCounterText; // Text element to display the correct answer count
    public Text incorrectCounterText; // Text element to display the incorrect answer count

    public GameObject winScreen; // Reference to the win screen GameObject
    public GameObject lossScreen; // Reference to the loss screen GameObject

    private int sequenceListIndex; // Current sequence index
    private int correctCounter; // Counter for correct answers
    private int incorrectCounter; // Counter for incorrect answers

    private AudioSource audioSource; // Reference to the AudioSource component
    private List<string> selectedSyllables = new List<string>(); // List to store the selected syllables by the user for the current sequence

    private void Start()
    {
        // An AudioSource must be on the same GameObject, because PlayPitchSequence uses it.
        audioSource = GetComponent<AudioSource>();

        // Initialize the answer counters and display them in the UI
        UpdateCounters();

        // Play the initial pitch sequence
        PlayPitchSequence();
    }

    public void PlayPitchSequence()
    {
        // Once every clip has been used, nothing plays and the previous selections stay in the
        // list.
        if (sequenceListIndex < pitchSequences.Length)
        {
            // Get the current pitch sequence
            AudioClip pitchSequence = pitchSequences[sequenceListIndex];

            // Play the pitch sequence using the AudioSource component
            audioSource.PlayOneShot(pitchSequence);

            // Clear the selected syllables for the current sequence
            selectedSyllables.Clear();
        }
    }

    public void CheckSyllable(string syllable)
    {
        // After the last sequence, button clicks are ignored.
        if (sequenceListIndex < pitchSequences.Length)
        {
            // Add the selected syllable to the list
            selectedSyllables.Add(syllable);

            // The answer is judged only when the third syllable arrives, so a partial answer is
            // never counted.
            if (selectedSyllables.Count == 3)
            {
                // User has selected all three syllables for the current sequence
                // Check if the selected syllables match the correct answers
                if (CheckCorrectness())
                {
                    correctCounter++;
                }
                else
                {
                    incorrectCounter++;
                }

                // Move to the next sequence after a delay
                Invoke("MoveToNextSequence", 1.5f);
            }
        }
    }

    private bool CheckCorrectness()
    {
        string[] correctSyllablesForSequence = GetCorrectSyllablesForCurrentSequence();

        // Check if the selected syllables match the correct answers for the current sequence
        for (int i = 0; i < 3; i++)
        {
            // The order of the syllables matters, and the comparison is exact and case-sensitive,
            // so "Do" does not match "do".
            if (selectedSyllables[i] != correctSyllablesForSequence[i])
            {
                return false;
            }
        }

        return true;
    }

    private string[] GetCorrectSyllablesForCurrentSequence()
    {
        string[] syllables = new string[3];
        // correctSyllables is a flat array holding three entries per sequence, so sequence 2 reads
        // indices 6, 7 and 8. It must hold at least three times as many entries as pitchSequences.
        int startIndex = sequenceListIndex * 3;

        // Retrieve the correct syllables for the current sequence
        for (int i = 0; i < 3; i++)
        {
            syllables[i] = correctSyllables[startIndex + i];
        }

        return syllables;
    }

    private void MoveToNextSequence()
    {
        sequenceListIndex++;

        // Update the answer counters
        UpdateCounters();

        // The index is advanced before the end check. The win is tested first, so if both limits
        // are reached, the win screen shows.
        if (correctCounter >= 20 || incorrectCounter >= 3)
        {
            // End the game if the player has reached 20 correct answers or 3 incorrect answers

            if (correctCounter >= 20)
            {
                // Player won the game
                winScreen.SetActive(true);
            }
            else
            {
                // Player lost the game
                lossScreen.SetActive(true);
            }

            // Disable syllable buttons
            DisableSyllableButtons();
        }
        else
        {
            // Play the next pitch sequence
            PlayPitchSequence();
        }
    }


    private void UpdateCounters()
    {
        // Update the correct answer counter in the UI
        correctCounterText.text = "Correct: " + correctCounter + "/20";

        // Update the incorrect answer counter in the UI
        incorrectCounterText.text = "Incorrect: " + incorrectCounter + "/3";
    }

    private void DisableSyllableButtons()
    {
        // Find all syllable buttons in the scene and disable them
        Button[] syllableButtons = FindObjectsOfType<Button>();
        foreach (Button button in syllableButtons)
        {
            button.interactable = false;
        }
    }

    // Callback method for the "do" syllable button
    public void OnDoButtonClick()
    {
        CheckSyllable("do");
    }

    // Callback method for the "mi" syllable button
    public void OnMiButtonClick()
    {
        CheckSyllable("mi");
    }

    // Callback method for the "so" syllable button
    public void OnSoButtonClick()
    {
        CheckSyllable("so");
    }
}
