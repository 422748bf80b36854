using UnityEngine;

namespace Com.Zalsafen.Game.Dto
{
    /// <summary>
    /// Adds nothing to BaseDto, so it sends whatever the base builds.
    /// </summary>
    public class LoadDto : BaseDto
    {
        public LoadDto()
        {

        }
    }
}
