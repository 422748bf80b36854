/*
 * Keeps a per-pet list of cloth items and, after each change, copies the whole list into the
 * PetData that PetDataMgr.i returns for the same petId, so both hold the same items.
 */
using System;
using System.Collections.Generic;

namespace Com.Zalsafen.Game.Manager
{
    public sealed class PetClothDatas
    {
        public int petId;
        private List<BagItem> cloths;

        public PetClothDatas(int id)
        {
            this.petId = id;
            this.cloths = new List<BagItem>();
        }

        /// <summary>
        /// Returns the live list, so edits made through it are not copied into PetData.
        /// </summary>
        public List<BagItem> Cloths
        {
            get { return this.cloths; }
        }

        public void AddCloth(BagItem cloth)
        {
            // An item already in the list is ignored, and no copy happens.
            if (!this.cloths.Contains(cloth))
            {
                cloths.Add(cloth);
                PetData pet = PetDataMgr.i.GetPetData(petId);
                if(pet != null)
                {
                    // Clearing before refilling replaces the pet's list instead of appending to
                    // it; if no PetData is found, only this list changes.
                    pet.cloths.Clear();
                    pet.cloths.AddRange(cloths);
                }
            }
        }

        public void RemoveCloth(BagItem cloth)
        {
            if (this.cloths.Contains(cloth))
            {
                cloths.Remove(cloth);
                PetData pet = PetDataMgr.i.GetPetData(petId);
                if (pet != null)
                {
                    pet.cloths.Clear();
                    pet.cloths.AddRange(cloths);
                }
            }
        }
    }
}
