/*
 * Holds map-wide settings (game type, title, author, description and an ideal player range) and
 * turns them into template variables on Refresh. It derives from UTObject directly, so unlike
 * placeable objects it writes no location keys, only the name and its own settings. Clone copies
 * every setting through the protected constructor and keeps the same name.
 */
using System;

namespace UT2004MapsGenerator.UTComponents.UTLevel
{
    internal class UTLevelInfo : UTObject
    {
        /// <summary>
        /// Each member corresponds to one game class string, chosen in Refresh.
        /// </summary>
        public enum GameTypes
        {
            DeathMatch,
            CaptureTheFlag
        };


        private GameTypes gameType;
        public GameTypes GameType
        {
            get
            {
                return gameType;
            }

            set
            {
                gameType = value;
            }
        }
        private System.String title;
        public System.String Title
        {
            get
            {
                return title;
            }

            set
            {
                title = value;
            }
        }
        private System.String author;
        public System.String Author
        {
            get
            {
                return author;
            }

            set
            {
                author = value;
            }
        }
        private System.String description;
        public System.String Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
            }
        }
        /// <summary>
        /// The minimum and maximum are stored independently. Neither setter checks that the minimum
        /// stays at or below the maximum, and Refresh writes whatever pair is set.
        /// </summary>
        private System.Int32 idealPlayerCountMin;
        public System.Int32 IdealPlayerCountMin
        {
            get
            {
                return idealPlayerCountMin;
            }

            set
            {
                idealPlayerCountMin = value;
            }
        }
        private System.Int32 idealPlayerCountMax;
        public System.Int32 IdealPlayerCountMax
        {
            get
            {
                return idealPlayerCountMax;
            }

            set
            {
                idealPlayerCountMax = value;
            }
        }


        public override System.String TemplateFileName
        {
            get
            {
                return @"UTTemplates\UTLevel\LevelInfoTemplate.txt";
            }
        }


        /// <summary>
        /// A fresh level is a deathmatch titled "untitled" for one to two players.
        /// </summary>
        public UTLevelInfo()
        {
            gameType = GameTypes.DeathMatch;
            title = "untitled";
            author = "UT2004MapsGenerator";
            description = "no description";
            idealPlayerCountMin = 1;
            idealPlayerCountMax = 2;
        }
        protected UTLevelInfo(UTLevelInfo original)
            : base(original)
        {
            gameType = original.gameType;
            title = original.title;
            author = original.author;
            description = original.description;
            idealPlayerCountMin = original.idealPlayerCountMin;
            idealPlayerCountMax = original.idealPlayerCountMax;
        }


        public override void Refresh()
        {
            base.Refresh();
            // DeathMatch writes xGame.xDeathMatch and CaptureTheFlag writes xGame.xCTFGame. A game
            // type added to the enum without a case here produces no defaultGameType entry.
            switch (gameType)
            {
                case GameTypes.DeathMatch:
                    variables["defaultGameType"] = "xGame.xDeathMatch";
                    break;
                case GameTypes.CaptureTheFlag:
                    variables["defaultGameType"] = "xGame.xCTFGame";
                    break;
            }
            // Text values go into the variables exactly as stored, with no escaping or trimming. A
            // null string is stored as a null entry.
            variables["title"] = title;
            variables["author"] = author;
            variables["description"] = description;
            variables["idealPlayerCountMin"] = idealPlayerCountMin.ToString();
            variables["idealPlayerCountMax"] = idealPlayerCountMax.ToString();
        }
        public override System.Object Clone()
        {
            return new UTLevelInfo(this);            
        }
    }
}
