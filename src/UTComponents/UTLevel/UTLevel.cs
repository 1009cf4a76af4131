namespace UT2004MapsGenerator.UTComponents.UTLevel
{
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Represents a single UT level. 
    /// 
    /// It consists of two parts: first the level info, second UTObject instances which level is filled with.
    /// </summary>
    class UTLevel
    {
        private UTLevelInfo levelInfo = new UTLevelInfo();
        private LinkedList<UTObject> utObjects = new LinkedList<UTObject>();

        private UTObjectTranslator objectTranslator = new UTObjectTranslator();

        /// <summary>
        /// Saves the level into the specified file. Its format agrees with the T3D format of the Unreal Tournament.
        /// </summary>
        /// <param name="fileName">Name of file to save level into. Note: it includes also a path</param>
        public void SaveLevel(string fileName)
        {            
            using StreamWriter outputFile = new StreamWriter(fileName);

            outputFile.WriteLine("Begin Map");
            
            saveLevelInfo(outputFile);
            saveUTObjects(outputFile);

            // The section order is map header, level info, objects, surface, end. The empty
            // surface block is still written because the map format requires it.
            outputFile.WriteLine("Begin Surface");  // save whatever we want, the meaning is still unknown, although it's required
            outputFile.WriteLine("End Surface");

            outputFile.WriteLine("End Map");
        }

        public void AddUTObject(UTObject utObject)
        {
            // A clone is stored, so a caller can keep reusing and changing one template object
            // after adding it.
            utObjects.AddLast((UTObject)utObject.Clone());
        }

        private void saveUTObjects(StreamWriter outputFile)
        {
            foreach (UTObject utObject in utObjects)
            {
                // Refresh copies the current field values into the template variables. Skipping it
                // would write stale or missing values.
                utObject.Refresh(); // refresh before output
                objectTranslator.TranslateObject(utObject, outputFile);
            }
        }

        public void SetLevelInfo(UTLevelInfo levelInfo)
        {
            // The reference is kept rather than copied, so changes made through GetLevelInfo reach
            // the caller's instance.
            this.levelInfo = levelInfo;
        }

        public UTLevelInfo GetLevelInfo()
        {
            return levelInfo;
        }

        private void saveLevelInfo(StreamWriter outputFile)
        {
            levelInfo.Refresh();    // refresh before output
            objectTranslator.TranslateObject(levelInfo, outputFile);
        }
    }
}
