/*
 * Keeps one Profile in memory and persists it to Profile.xml under Unity's persistent data path.
 * Getters read the current-level and survival fields straight from the profile. The Save* methods
 * change a field and write the whole file at once, while SetNumberOfStarsForCurrentLevel changes
 * memory only and relies on a later save such as OnGameOver. Star counts are addressed by the
 * stored complexity, which picks one of four arrays, and by the stored level number, which indexes
 * it. Load replaces the in-memory profile from disk and falls back to defaults for the
 * current-state fields when reading fails.
 */
using UnityEngine;
using System;
using System.IO;
using Level;

namespace Profile
{
    public class ProfileManager
    {
        private Profile _profile;
        public Profile playerProfile
        {
            get
            {
                return _profile;
            }
            set
            {
                _profile = value;
            }
        }

        private static ProfileManager _controller = null;
        private string _fileLocation = Application.persistentDataPath;
        private string _fileName = "Profile.xml";

        public ProfileManager()
        {
            _profile = new Profile();
        }

        /// <summary>
        /// The stored complexity is cast to LevelComplexity to choose an array, and a value
        /// matching no case writes nothing. The level number is used directly as the array index,
        /// so it is treated as zero-based.
        /// </summary>
        public void SetNumberOfStarsForCurrentLevel(int numberOfStars)
        {
            switch((LevelComplexity)_profile.currentComplexity)
            {
                case LevelComplexity.easy:
                {
                    _profile.numberOfStarsInEasyLevels[_profile.currentLevelNumber] = numberOfStars;
                    break;
                }
                case LevelComplexity.normal:
                {
                    _profile.numberOfStarsInNormalLevels[_profile.currentLevelNumber] = numberOfStars;
                    break;
                }
                case LevelComplexity.entertainment:
                {
		                _profile.numberOfStarsInEntertainmentLevels[_profile.currentLevelNumber] = numberOfStars;
		                break;
                }
                case LevelComplexity.hard:
                {
		                _profile.numberOfStarsInHardLevels[_profile.currentLevelNumber] = numberOfStars;
		                break;
                }
            }
    }


        /// <summary>
        /// Selects the array the same way as the setter; a complexity matching no case returns 0
        /// stars.
        /// </summary>
        public int GetNumberOfStarsForCurrentLevel()
        {
            int numberOfStars = 0;

            switch ((LevelComplexity)_profile.currentComplexity)
            {
                case LevelComplexity.easy:
                {
                     numberOfStars = _profile.numberOfStarsInEasyLevels[_profile.currentLevelNumber];
                     break;
                }
                case LevelComplexity.normal:
                {
                     numberOfStars = _profile.numberOfStarsInNormalLevels[_profile.currentLevelNumber];
                     break;
                }
                case LevelComplexity.entertainment:
                {
                    numberOfStars = _profile.numberOfStarsInEntertainmentLevels[_profile.currentLevelNumber];
                    break;
                }
                case LevelComplexity.hard:
                {
			            numberOfStars = _profile.numberOfStarsInHardLevels[_profile.currentLevelNumber];
			            break;
                }
            }

            return numberOfStars;
        }

        /// <summary>
        /// Each Save* method updates memory first and writes the full profile afterwards. A failed
        /// write is only logged, so the in-memory value stays changed.
        /// </summary>
        public void SaveCurrentLevel(int levelComplexity, int levelNumber)
        {
            _profile.currentComplexity = levelComplexity;
            _profile.currentLevelNumber = levelNumber;
            Save();
        }

        public void SaveNumberOfHints(int numberOfHints)
        {
            _profile.numberOfHintsAvailable = numberOfHints;
            Save();
        }

        public void SaveSurvivalConfiguration(int operandRange, int operationRange, int numberOfUnknowns)
        {
            _profile.selectedOperandRangeInSurvival = operandRange;
            _profile.selectedOperationRangeInSurvival = operationRange;
            _profile.numberOfUnknownsInSurvival = numberOfUnknowns;
            Save();
        }

        public int GetNumberOfHints()
        {
            return _profile.numberOfHintsAvailable;
        }

        public int GetCurrentLevelNumber()
        {
            return _profile.currentLevelNumber;
        }

        public int GetCurrentLevelComplexity()
        {
            return _profile.currentComplexity;
        }

        public int GetOperandRangeInSurvival()
        {
            return _profile.selectedOperandRangeInSurvival;
        }

        public int GetOperationRangeInSurvival()
        {
            return _profile.selectedOperationRangeInSurvival;
        }

        public int GetNumberOfUnknownsInSurvival()
        {
            return _profile.numberOfUnknownsInSurvival;
        }

        /// <summary>
        /// Write errors are caught and logged with the target path, and the result is true in every
        /// case.
        /// </summary>
        public bool Save()
        {
            string destination = string.Empty;

            try
            {
                destination = System.IO.Path.Combine(_fileLocation, _fileName);
                _profile.Save(destination);
            }
            catch (Exception error)
            {
                Debug.Log(error.ToString() + "Could not save the file " + destination);
            }

            return true;
        }
        /// <summary>
        /// Any failure, such as a missing file on first run, keeps the existing profile object and
        /// resets its current-state fields through SetDefaultParameters. Star arrays stay as they
        /// were, which is all zeros for a freshly constructed manager. Like Save, it returns true
        /// in every case.
        /// </summary>
        public bool Load()
        {
            try
            {
                string destination = System.IO.Path.Combine(_fileLocation, _fileName);
                _profile = Profile.Load(destination);
            }
            catch
            {
                SetDefaultParameters();
            }

            return true;
        }

        /// <summary>
        /// Records the result for the current level and the hints left after play, then persists
        /// both in one write.
        /// </summary>
        public void OnGameOver(int numberOfStars, int numberOfHintsAvailable)
        {
            SetNumberOfStarsForCurrentLevel(numberOfStars);
            _profile.numberOfHintsAvailable = numberOfHintsAvailable;
            Save();
        }

        /// <summary>
        /// Defaults are the first complexity and level, zero survival ranges, one unknown and three
        /// hints.
        /// </summary>
        private void SetDefaultParameters()
        {
            _profile.currentComplexity = 0;
            _profile.currentLevelNumber = 0;
            _profile.selectedOperandRangeInSurvival = 0;
            _profile.selectedOperationRangeInSurvival = 0;
            _profile.numberOfUnknownsInSurvival = 1;
            _profile.numberOfHintsAvailable = 3;
        }
    }
}
