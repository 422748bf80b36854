/// <summary>
/// The VIP screen's pages and notices: the normal and super VIP lists, then the tips it can show.
/// </summary>
public enum E_VIP_TYPE
{
    E_NORMAL_VIP = 1,
    E_SUPER_VIP = 2,
    E_TIP_NOT_VIP = 3,
    E_TIP_UPD_VIP = 4,
    E_TIP_UPD_VIP_SUCCESS = 5,
    E_TIP_VALID_DATE = 6,
    E_TIP_VIP_OVERDUE = 7,
    E_TIP_NEXT_VIP_PRIVILEGE = 8,
    E_TIP_CONGRATULATE = 9,
    E_TIP_GIFT_PACKAGE_CALL = 10,
}
