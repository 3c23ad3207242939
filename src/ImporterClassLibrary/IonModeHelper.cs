/*
 * Maps an ion mode id to its name using a dataset that the caller has already filled; an unknown
 * id, or a dataset that was never filled, gives an empty string.
 */
using CompoundDatabaseClassLibrary;

namespace ImporterClassLibrary
{
    public class IonModeHelper
    {
        private IonModeDataset ionModes;

        public IonModeHelper(IonModeDataset ionModes)
        {
            this.ionModes = ionModes;
        }

        public string GetIonMode(int ionModeID)
        {
            DataRow row;
            if (ionModes.Dic.TryGetValue(ionModeID, out row))
            {
                return ((IonModeDataRow)row).Name;
            }
            return "";
        }
    }
}
