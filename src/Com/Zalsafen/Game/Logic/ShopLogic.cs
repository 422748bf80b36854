/*
 * Converts a generic BaseDto into a ShopDto with ParseDto and sends it under msg "shop".
 * DoBuyShopItem uses cmd 2, DoBuyPets cmd 3 and DoBoneToCoin cmd 4.
 */
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Dto;

namespace Com.Zalsafen.Game.Logic
{
    public class ShopLogic : ABaseLogic
    {
        public ShopLogic()
        {
            
        }
        
        public void DoBuyShopItem(BaseDto dto)
        {
            // Only the routing fields are set here, so every other value must already be in dto.
            ShopDto shopDto = dto.ParseDto<ShopDto>();
            shopDto.msg = "shop";
            shopDto.cmd = "2";
            SendHTTPRequest(shopDto);
        }

        public void DoBuyPets(BaseDto dto)
        {
            ShopDto shopDto = dto.ParseDto<ShopDto>();
            shopDto.msg = "shop";
            shopDto.cmd = "3";
            SendHTTPRequest(shopDto);
        }

        public void DoBoneToCoin(BaseDto dto)
        {
            ShopDto shopDto = dto.ParseDto<ShopDto>();
            shopDto.msg = "shop";
            shopDto.cmd = "4";
            SendHTTPRequest(shopDto);
        }
    }
}
