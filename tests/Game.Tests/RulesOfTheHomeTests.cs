using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

// The server's rules under the home and its care, practice and painting, as other players meet them.
public class RulesOfTheHomeTests
{
    // Two players for these rules, made once: a house's owner and a visitor.
    private static GameRun.Other owner;
    private static GameRun.Other visitor;

    private static GameRun.Other Owner
    {
        get { GameRun.Boot(); return owner ?? (owner = new GameRun.Other("Ann", 1)); }
    }

    private static GameRun.Other Visitor
    {
        get { GameRun.Boot(); return visitor ?? (visitor = new GameRun.Other("Di", 1)); }
    }

    private static int Pet(GameRun.Other o)
    {
        return GameRun.server.data.AccountOf(o.userId).mainPetId;
    }

    private static int Care(GameRun.Other o, string key)
    {
        JsonObject pets = (JsonObject)o.Send("pets", "1", "\"t_user_id\":" + o.userId)["pets_data"];
        return pets[Pet(o).ToString()]["pets_data_json"][key].GetValue<int>();
    }

    private static string Key(JsonObject bought)
    {
        return bought["bag_data"].AsObject().First().Key;
    }

    [Fact]
    public void CareIsLostHourlyAndGivenBack()
    {
        GameRun.Other ann = Owner;
        int pet = Pet(ann);
        Assert.Equal(new[] { 50, 50, 100, 90, 100 }, new[] { "eat", "drink", "clean", "emotion", "health" }.Select(k => Care(ann, k)));

        // Each hour takes its share; health falls only while eat, drink or clean is near nothing.
        GameRun.server.data.AgePets(ann.userId, 2);
        Assert.Equal(new[] { 40, 38, 84, 78, 100 }, new[] { "eat", "drink", "clean", "emotion", "health" }.Select(k => Care(ann, k)));
        GameRun.server.data.AgePets(ann.userId, 10);
        GameRun.server.data.AgePets(ann.userId, 5);
        // Eat, drink and clean all near nothing for five hours: 3 x 4 x 5 lost.
        Assert.Equal(40, Care(ann, "health"));

        // A bowl (bought onto the account's first food: 60 in it): what it lost since it was set
        // down goes to each pet that ate, in the attribute's bits (1 eat, 2 drink); never more than
        // it held; an item not held is refused.
        JsonObject bowl = ann.Send("shop", "2", "\"item_id\":\"20100101\",\"count\":1");
        string[] key = Key(bowl).Split('_');
        ann.Send("pets", "3", "\"item_id\":\"" + key[0] + "\",\"idx\":\"" + key[1] + "\",\"pets_id\":\"" + pet + "\",\"care_type\":\"3\",\"num\":\"50\"");
        Assert.Equal(10, Care(ann, "eat"));
        Assert.Equal(10, Care(ann, "drink"));
        ann.Send("pets", "3", "\"item_id\":\"" + key[0] + "\",\"idx\":\"" + key[1] + "\",\"pets_id\":\"" + pet + "\",\"care_type\":\"1\",\"num\":\"55\"");
        Assert.Equal(10, Care(ann, "eat"));
        Assert.Equal("1", ann.Send("pets", "3", "\"item_id\":\"20100102\",\"idx\":\"1\",\"pets_id\":\"" + pet + "\",\"care_type\":\"1\",\"num\":\"0\"")["ret_type"].ToString());

        // A sick pet (health under 30) put to sleep is cured an hour later; a healthy one is not put
        // to sleep.
        Assert.Null(ann.Send("pets", "8", "\"pets_id\":" + pet)["pets_data"]["pets_data_json"]["sick_sleep_time"]);
        GameRun.server.data.SetPetCare(ann.userId, pet, "health", 20);
        ann.Send("pets", "8", "\"pets_id\":" + pet);
        GameRun.server.data.AgePets(ann.userId, 1);
        Assert.Equal(100, Care(ann, "health"));

        // One key cleans for three bones, the bound ones first, and no more once they run out.
        GameServer.Account acc = GameRun.server.data.AccountOf(ann.userId);
        for (int n = 0; n < 3; n++)
        {
            Assert.Equal("0", ann.Send("pets", "20", "\"pets_id\":" + pet)["ret_val"].ToString());
        }
        Assert.Equal(1, acc.bindMoney);
        Assert.Equal(200, Care(ann, "clean"));
        Assert.Equal("3", ann.Send("pets", "20", "\"pets_id\":" + pet)["ret_type"].ToString());
    }

    [Fact]
    public void PracticeCostsPowerUpToTheTableMaximum()
    {
        GameRun.Other bo = Owner;
        GameServer.Account acc = GameRun.server.data.AccountOf(bo.userId);
        string sit = "\"pets_id\":" + Pet(bo) + ",\"practice_id\":\"1\",\"if_use_cookie\":\"1\",\"gesture_percent\":2";
        JsonObject answer = null;
        for (int n = 0; n < 4; n++)
        {
            answer = bo.Send("pets", "102", sit);
        }
        // Sit's train_max is 5: the count stops there; each step took one power.
        Assert.Equal(5, answer["pets_data"]["pets_data_json"]["practice_data"]["1"]["gesture_percent"].GetValue<int>());
        Assert.Equal(GameServer.GameData.MaxPower - 4, answer["user_data"]["user_data_json"]["power"].GetValue<int>());
        Assert.Equal("1", bo.Send("pets", "102", "\"pets_id\":" + Pet(bo) + ",\"practice_id\":\"99\",\"gesture_percent\":2")["ret_type"].ToString());

        // Without power the step is refused (10005); a treat pays with its price instead.
        acc.power = 0;
        acc.powerTime = System.DateTime.Now;
        Assert.Equal("10005", bo.Send("pets", "101", sit)["ret_type"].ToString());
        int gold = acc.gameMoney;
        Assert.Equal("0", bo.Send("pets", "101", "\"pets_id\":" + Pet(bo) + ",\"practice_id\":\"1\",\"if_use_cookie\":\"0\",\"item_id\":\"20301001\",\"sound_percent\":1")["ret_val"].ToString());
        Assert.Equal(gold - 10, acc.gameMoney);

        // Power comes back one a ten minutes.
        acc.powerTime = System.DateTime.Now.AddMinutes(-35);
        Assert.Equal(3, bo.Send("user", "4", "\"t_user_id\":" + bo.userId)["user_data"]["user_data_json"]["power"].GetValue<int>());
    }

    [Fact]
    public void DroppingsPaintsAndTheBagIndexAreSeenByOthers()
    {
        GameRun.Other cy = Owner;
        GameRun.Other di = Visitor;

        // A dropping in Cy's house is listed to Di, and cleaned once only.
        JsonObject made = cy.Send("shit", "3", "\"t_user_id\":" + cy.userId + ",\"pets_id\":" + Pet(cy) + ",\"pos\":\"(1.0, 0.0, 2.0)\"");
        int id = made["shit_data"]["id"].GetValue<int>();
        Assert.Equal("(1.0, 0.0, 2.0)", di.Send("shit", "1", "\"t_user_id\":" + cy.userId)["shit_data"]["shit_data_json"][id.ToString()]["pos"].ToString());
        Assert.Equal("0", di.Send("shit", "2", "\"t_user_id\":" + cy.userId + ",\"id\":" + id)["ret_val"].ToString());
        Assert.Equal("1", cy.Send("shit", "2", "\"t_user_id\":" + cy.userId + ",\"id\":" + id)["ret_val"].ToString());

        // A sofa placed in the lobby, then taken back (location 0).
        string sofa = Key(cy.Send("shop", "2", "\"item_id\":\"40b00101\",\"count\":1"));
        string[] k = sofa.Split('_');
        JsonObject placed = cy.Send("bag", "6", "\"changed_paints\":\"" + k[0] + "_" + k[1] + "_(10.0, 0.0, 20.0)_(0.0, 90.0, 0.0)_1\"");
        Assert.Equal(1, placed["bag_data"][sofa]["location"].GetValue<int>());
        Assert.Equal("(10.0, 0.0, 20.0)", di.Send("bag", "1", "\"t_user_id\":" + cy.userId)["bag_data"]["bag_data_json"][sofa]["pos"].ToString());
        cy.Send("bag", "6", "\"changed_paints\":\"" + k[0] + "_" + k[1] + "_(10.0, 0.0, 20.0)_(0.0, 90.0, 0.0)_0\"");
        Assert.Equal(0, di.Send("bag", "1", "\"t_user_id\":" + cy.userId)["bag_data"]["bag_data_json"][sofa]["location"].GetValue<int>());

        // The bag index counts an item over every account that holds it.
        int before = cy.Send("bag_idx", "1")["bag_idx_data"]["40b00101"]["all_cnt"].GetValue<int>();
        di.Send("shop", "2", "\"item_id\":\"40b00101\",\"count\":1");
        Assert.Equal(before + 1, cy.Send("bag_idx", "1")["bag_idx_data"]["40b00101"]["all_cnt"].GetValue<int>());
    }
}
