/*
 * Builds a pet table the way a server reply carries it and checks that PetDataMgr.i.ParsePetData
 * spreads it into PetData fields. The nested data json fills care values, skin, bloodline,
 * clothes, partner and parents. Absent values fall back to defaults. ToBaseInfo yields a table
 * that parses back to the same pet. ServerPet is the shared fixture: its outer fields are fixed,
 * and only the data json varies per test.
 */
using System.Collections;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Const;
using Xunit;

// The pet table the server sends, through PetDataMgr.ParsePetData and PetData.ParseDataJson, and back by ToBaseInfo.
public class PetDataTests
{
    /// <summary>
    /// Quotes in dataJson are backslash-escaped so the whole object becomes one JSON string value;
    /// no other character is escaped, so the data json must hold no backslashes. The nickname is
    /// sent Base64-encoded, and the asserts expect it decoded.
    /// </summary>
    private static Hashtable ServerPet(string dataJson)
    {
        // As a reply carries it: the data json is a JSON text inside the pet table.
        string reply = "{\"pets_id\":71,\"user_id\":\"900\",\"type\":1,\"pets_sex\":2,\"pets_name\":\""
            + CommonUtils.Base64Encode("\u5c0f\u767d") + "\",\"birthday\":\"2015-04-03 10:00:00\",\"exp\":30,\"level\":12,"
            + "\"pre_health\":55,\"store\":100,\"pets_data_json\":" + "\"" + dataJson.Replace("\"", "\\\"") + "\"" + "}";
        // RecdData is the parsed object as a Hashtable, the shape ParsePetData takes.
        return JSONObject.Parse(reply).RecdData;
    }

    [Fact]
    public void ServerPetReachesTheFields()
    {
        // drink arrives as the quoted string "90" yet reads back as 90, so care values accept
        // numbers sent as text.
        string data = "{\"eat\":20,\"drink\":\"90\",\"clean\":250,\"emotion\":170,\"health\":60,"
            + "\"skin\":{\"base\":\"b1\",\"alpha\":80},\"blood_line_data\":{\"hunxue\":3,\"chunzhong\":4},\"clothes\":\"10100101_10200101\","
            + "\"par_pet_id\":72,\"par_pet_name\":\"" + CommonUtils.Base64Encode("Bo") + "\",\"adopt_user_id\":901,"
            + "\"parents_data\":[{\"pets_id\":5,\"user_id\":\"900\",\"type\":1,\"pets_name\":\"" + CommonUtils.Base64Encode("Ma") + "\"}]}";
        PetData pet = PetDataMgr.i.ParsePetData(ServerPet(data), false);

        Assert.Equal(71, pet.m_PetId);
        Assert.Equal("\u5c0f\u767d", pet.m_NickName);
        Assert.Equal(2, (int)pet.Sex);
        Assert.Equal(55, pet.preHealth);
        // store is 100 in the outer table, and with that value IsInStorage is true.
        Assert.True(pet.IsInStorage());
        // Level 12 takes the second tier of the care maximums.
        Assert.Equal(150, pet.m_eat.mMax);
        Assert.Equal(300, pet.m_clean.mMax);
        Assert.Equal(20, pet.m_eat.mValue);
        Assert.Equal(90, pet.m_drink.mValue);
        Assert.Equal(170, pet.m_emotion.mValue);
        // Health 60 leaves the pet well; in LowHealthMakesThePetSick, 29 makes it sick.
        Assert.False(pet.m_IsSick);
        Assert.Equal("b1", pet.skinBase);
        Assert.Equal(80, pet.alpha);
        Assert.Equal(3, pet.hunXue);
        Assert.Equal(4, pet.chunZhong);
        // The clothes string is split at underscores into the Cloths array.
        Assert.Equal(new[] { "10100101", "10200101" }, pet.Cloths);
        // partner is built from par_pet_id and the Base64 par_pet_name; adopt_user_id is what
        // makes IsAdopted true.
        Assert.Equal("Bo", pet.partner.m_NickName);
        Assert.True(pet.IsAdopted);
        // parents_data is a list of pet tables, each parsed into its own PetData.
        Assert.Equal("Ma", Assert.Single(pet.parents).m_NickName);
    }

    [Fact]
    public void MissingCareValuesTakeTheirDefaults()
    {
        PetData pet = PetDataMgr.i.ParsePetData(ServerPet("{}"), false);

        // Missing health starts at its maximum, so the pet is not sick.
        Assert.Equal(pet.m_health.mMax, pet.m_health.mValue);
        Assert.False(pet.m_IsSick);
        Assert.Equal(PetConst.BABY_TIME_NONE, pet.babyTime);
        Assert.False(pet.IsConceive);
        Assert.False(pet.IsAdopted);
        Assert.Null(pet.partner);
        Assert.Empty(pet.Cloths);
    }

    [Fact]
    public void LowHealthMakesThePetSick()
    {
        // Any baby_time other than BABY_TIME_NONE marks the pet as conceiving.
        PetData pet = PetDataMgr.i.ParsePetData(ServerPet("{\"health\":29,\"baby_time\":100}"), false);

        Assert.True(pet.m_IsSick);
        Assert.True(pet.IsConceive);
    }

    [Fact]
    public void ToBaseInfoParsesBackToTheSamePet()
    {
        // Adds blend, particle, fbx_scale, b_grow and generation, so that these fields are also
        // checked across the round trip.
        string data = "{\"skin\":{\"base\":\"b1\",\"blend\":\"c2\",\"particle\":\"p\"},\"fbx_scale\":2,\"b_grow\":1,\"generation\":3,"
            + "\"blood_line_data\":{\"hunxue\":3,\"chunzhong\":4}}";
        PetData pet = PetDataMgr.i.ParsePetData(ServerPet(data), false);

        // ToBaseInfo has to emit the same table shape ParsePetData reads, nested data json
        // included, or these fields would come back as defaults.
        PetData back = PetDataMgr.i.ParsePetData(pet.ToBaseInfo(), false);

        Assert.Equal(pet.m_PetId, back.m_PetId);
        Assert.Equal(pet.m_UserId, back.m_UserId);
        Assert.Equal(pet.m_NickName, back.m_NickName);
        Assert.Equal(pet.Sex, back.Sex);
        // Level 12 comes from the fixture's outer table, not from the data json.
        Assert.Equal(12, back.level);
        Assert.Equal(pet.store, back.store);
        Assert.Equal("c2", back.skinBlend);
        // The particle entry under skin becomes m_IsShowParticle and survives the round trip.
        Assert.True(back.m_IsShowParticle);
        Assert.Equal(2, back.mFbxScaleStage);
        Assert.True(back.m_bGrow);
        Assert.Equal(3, back.Generation);
        Assert.Equal(3, back.hunXue);
        Assert.Equal(4, back.chunZhong);
    }
}
