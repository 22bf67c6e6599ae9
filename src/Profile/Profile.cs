/*
 * Holds the player's saved progress as an XML-serializable object: star arrays for each
 * difficulty, plus the current level selection, survival settings and hint count. The whole object
 * is written and read as one file through XmlSerializer.
 */
using System.Xml.Serialization;
using System.IO;
using UnityEngine;
using ObjectName;

namespace Profile
{
    /// <summary>
    /// Arrays serialize as child elements named per difficulty, with each entry as a numberOfStars
    /// element; the scalar state fields serialize as attributes on the profile root.
    /// </summary>
    [XmlRoot("profile")]
    public class Profile
    {
        [XmlArray("easyLevels"), XmlArrayItem("numberOfStars")]
        public int[] numberOfStarsInEasyLevels;
        [XmlArray("normalLevels"), XmlArrayItem("numberOfStars")]
        public int[] numberOfStarsInNormalLevels;
        [XmlArray("entertainmentLevels"), XmlArrayItem("numberOfStars")]
        public int[] numberOfStarsInEntertainmentLevels;
        [XmlArray("hardLevels"), XmlArrayItem("numberOfStars")]
        public int[] numberOfStarsInHardLevels;

        // current status
        [XmlAttribute("currentComplexity")]
        public int currentComplexity;
        [XmlAttribute("currentLevelNumber")]
        public int currentLevelNumber;
        [XmlAttribute("selectedOperandRangeInSurvival")]
        public int selectedOperandRangeInSurvival;
        [XmlAttribute("selectedOperationRangeInSurvival")]
        public int selectedOperationRangeInSurvival;
        [XmlAttribute("numberOfUnknownsInSurvival")]
        public int numberOfUnknownsInSurvival;
        [XmlAttribute("numberOfHintsAvailable")]
        public int numberOfHintsAvailable;

        /// <summary>
        /// XmlSerializer requires and uses this parameterless constructor, so a new profile starts
        /// with every level at zero stars and array lengths set by the level-count constants.
        /// </summary>
        public Profile()
        {
            // initialize the all number of stars with zero
            numberOfStarsInEasyLevels = new int[Constant.numberOfEasyLevels];
            numberOfStarsInNormalLevels = new int[Constant.numberOfNormalLevels];
            numberOfStarsInEntertainmentLevels = new int[Constant.numberOfEntertainmentLevels];
            numberOfStarsInHardLevels = new int[Constant.numberOfHardLevels];
        }
        
        public void Save(string path)
        {
            var serializer = new XmlSerializer(typeof(Profile));
            // FileMode.Create replaces any existing file, so each save writes the complete profile
            // afresh.
            using (var stream = new FileStream(path, FileMode.Create))
            {
                serializer.Serialize(stream, this);
            }
        }

        public static Profile Load(string path)
        {
            var serializer = new XmlSerializer(typeof(Profile));
            // FileMode.Open throws when the file does not exist, which leaves handling a first run
            // to the caller.
            using (var stream = new FileStream(path, FileMode.Open))
            {
                return serializer.Deserialize(stream) as Profile;
            }
        }

    }
}
