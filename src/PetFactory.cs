/*
 * Builds pet GameObjects from prefabs under Resources and applies their appearance data.
 * GeneratePetByData first calls GeneratePetByType, which resolves the type id through
 * PetTypeCfgMgr (falling back to the default type when the id is not usable), instantiates the
 * prefab and can add a shadow child and combine meshes. It then stores the data on the pet,
 * gathers body and fur materials with InitPetBodyMaterial, writes skin, blend, mask and sign
 * textures into the first body material, and adds particle effects, clothes and the bomed state
 * before passing the pet to Birth.Open. Every skinned body renderer gets one shared material
 * array, so writing a texture to mat[0] reaches all body parts at once.
 */
using UnityEngine;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;
using System.Collections.Generic;
using Com.Zalsafen.Common.Factory;


public class PetFactory
{
    #region var
    /// <summary>
    /// GeneratePetByType appends the type's prefab name, which PetTypeData builds as "id_name", so
    /// type 3 named x loads "Fbx/Dog_new/Prefab/pets/3_x".
    /// </summary>
    private const string PET_PREFAB_PATH = "Fbx/Dog_new/Prefab/pets/";
    private const string SHADOW_PREFAB_PATH = "Prefab/Shadow";
    private const string BIRTH_PREFAB_PATH = "Prefab/Birth";

    private const string PET_ALPHA_PATH = "Texture/dogalpha";
    public const string PET_SKIN_PATH = "Texture/dogbody/";

    private const int MAX_ALPHA_NUM = 5;

    private static int allPetIdx = 0;
    #endregion

    #region 根据外观数据生成Pet
    /// <summary>
    /// 根据外观数据 生成Pet
    /// </summary>
    public static GameObject GeneratePetByData(PetData petData, Transform tfParent = null, float fScale = 1, bool bShadow = true, bool isNeedDress = true)
    {
        // A null data argument returns null, so callers must check the result before using it.
        if (petData == null)
        {
            DebugTool.LogError("PetData为空");
            return null;
        }

        DebugTool.LogError("=========================================生成狗: " + petData.ToString());

        GameObject objPet = GeneratePetByType(petData.m_PetType, tfParent, fScale, bShadow);
        objPet.name = petData.PetKey;
        // This replaces the scale set inside GeneratePetByType with the caller scale times the
        // data's FbxScale, e.g. fScale 1 and FbxScale 1.2 give 1.2 on every axis.
        objPet.transform.localScale = fScale * petData.FbxScale * Vector3.one;

        // The prefab must carry an NNPetAI component; otherwise the next line throws a
        // NullReferenceException.
        NNPetAI npAI = objPet.GetComponent<NNPetAI>();
        npAI.basePetScript.mPetData = petData;

        Material[] furMat;
        // The body array is shared by every skinned body renderer, and the fur array by every fur
        // renderer, so later texture writes change the whole pet.
        npAI.basePetScript.mPetMaterials = PetFactory.InitPetBodyMaterial(objPet, out furMat);
        npAI.basePetScript.mPetFurMaterials = furMat;

        // This only logs; a null array makes the mat[0] writes below throw as soon as a skin,
        // blend, mask or sign value is set.
        if (npAI.basePetScript.mPetMaterials == null) DebugTool.LogError("Pet 材质有误！");

        Material[] mat = npAI.basePetScript.mPetMaterials;


        // 皮肤 material
        string skin = npAI.mPetData.skinBase;
        Texture2D texDogBody = null;
        // The skin texture is written only when it loads; an empty skin id or a failed load leaves
        // the prefab's _MainTex in place.
        if (!CommonUtils.IsEmpty(skin))
        {
            string skinPath = GameTool.GetTexturePathByItemId(skin);
            texDogBody = UnityTools.GetResources<Texture2D>(skinPath, true);
            if (texDogBody != null)
                mat[0].SetTexture("_MainTex", texDogBody);
        }

        // 皮肤渐变 material
        string skinBlend = npAI.mPetData.skinBlend;
        Texture2D texDogBodyBlend = null;
        if (!CommonUtils.IsEmpty(skinBlend))
        {
            string skinBlendPath = GameTool.GetTexturePathByItemId(skinBlend);
            texDogBodyBlend = UnityTools.GetResources<Texture2D>(skinBlendPath, true);
            mat[0].SetTexture("_BlendTex", texDogBodyBlend);
            int alpha = npAI.mPetData.alpha;
            // alpha is a percentage scaled to 0..1, so alpha 40 gives a _BlendPercent of 0.4.
            mat[0].SetFloat("_BlendPercent", alpha / 100f);
        }

        Texture2D texMask = null;
        if (!CommonUtils.IsEmpty(npAI.mPetData.mask))
        {
            // The mask field holds item ids joined by '_', e.g. "a_b" yields two ids. Ids whose
            // texture fails to load are skipped, and the rest are merged by CombineTexture into
            // one _MaskTex. If none loads, _MaskTex keeps its prefab value.
            string[] temp = npAI.mPetData.mask.Split('_');
            List<Texture2D> tempList = new List<Texture2D>();
            for (int i = 0; i < temp.Length; i++)
            {
                string petMaskPath = GameTool.GetTexturePathByItemId(temp[i]);
                Texture2D tex2D = UnityTools.GetResources<Texture2D>(petMaskPath, true);
                if (tex2D == null) continue;
                tempList.Add(tex2D);
            }
            if (tempList.Count > 0)
            {
                Texture2D[] tu = tempList.ToArray();
                texMask = GameTool.CombineTexture(tu);
                mat[0].SetTexture("_MaskTex", texMask);
            }
        }


        // 签名图片
        Texture2D texSign = null;
        if (!CommonUtils.IsEmpty(npAI.mPetData.sign))
        {
            // The sign field follows the same '_'-joined, skip-on-missing, combine rule as the
            // mask, and the result goes to _SignTex.
            string[] temp = npAI.mPetData.sign.Split('_');
            List<Texture2D> tempList = new List<Texture2D>();
            for (int i = 0; i < temp.Length; i++)
            {
                string petSignPath = GameTool.GetTexturePathByItemId(temp[i]);
                Texture2D tex2D = UnityTools.GetResources<Texture2D>(petSignPath, true);
                if (tex2D == null) continue;
                tempList.Add(tex2D);
            }
            if (tempList.Count > 0)
            {
                Texture2D[] tu = tempList.ToArray();
                texSign = GameTool.CombineTexture(tu);
                mat[0].SetTexture("_SignTex", texSign);
            }
        }

        // Only these three types tint their fur. They need both skin and blend textures to have
        // loaded with different ids.
        if (npAI.mPetData.m_PetType == (int)PetType.CandyDog || npAI.mPetData.m_PetType == (int)PetType.WebstarDog || npAI.mPetData.m_PetType == (int)PetType.SugarDog)
        {
            // Any exception here is logged, and generation goes on with the fur untouched. This
            // includes GetPixel on a texture that is not readable, or a missing fur material
            // array.
            try
            {
                if (texDogBody != null && texDogBodyBlend != null && !skin.Equals(skinBlend))
                {
                    // One fixed pixel of the blend texture gives the solid colour that fills a
                    // texture the size of the fur's _MainTex.
                    Color bgColor = texDogBodyBlend.GetPixel(35, 375);
                    Texture bgTex = npAI.basePetScript.mPetFurMaterials[0].GetTexture("_MainTex");
                    Texture2D bgTex2d = GameTool.GenTextureWithColor(bgTex.width, bgTex.height, bgColor);
                    // The fur blend alpha is the complement of the body blend percent, so alpha 40
                    // gives 0.6.
                    Color bl = new Color(1f, 1f, 1f, (100 - npAI.mPetData.alpha) / 100f);
                    npAI.basePetScript.mPetFurMaterials[0].SetColor("_BlendColor", bl);
                    npAI.basePetScript.mPetFurMaterials[0].SetTexture("_BlendTex", bgTex2d);
                }
            }
            catch (System.Exception e)
            {
                DebugTool.LogError("[PetFactory.GeneratePetByData] exception : " + e.Message);
            }
        }

        //发光宠物
        if (npAI.mPetData.m_IsShowParticle)
        {
            string particle = npAI.mPetData.particle;
            if (!CommonUtils.IsEmpty(particle))
            {
                npAI.mPetData.ClearParticleObj();
                string[] strParticles = particle.Split('_');
                // Colours are used only when particleColor has as many '_' parts as particle. A
                // colour outside 1..9 drops that effect entirely, e.g. particle "p1_p2" with
                // colours "3_0" adds only p1 with colour 3. A mismatch or a null colour string
                // adds every effect without a colour.
                if (npAI.mPetData.particleColor != null && npAI.mPetData.particleColor.Split('_').Length == strParticles.Length)
                {
                    string[] strColors = npAI.mPetData.particleColor.Split('_');
                    for (int i = 0; i < strParticles.Length; i++)
                    {
                        int nColor = CommonUtils.ParseInt(strColors[i]);
                        if (nColor >= 1 && nColor <= 9)
                        {
                            PetEffectMgr.i.AddEffect(objPet, strParticles[i], nColor, false);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < strParticles.Length; i++)
                    {
                        PetEffectMgr.i.AddEffect(objPet, strParticles[i], false);
                    }
                }
            }
        }


        if (isNeedDress)
        {
            // Clothes come from the data's cloths value; passing isNeedDress false leaves the
            // prefab undressed.
            PetDressMgr.i.HandleDressEvent(objPet, npAI.mPetData.cloths, null, null, true);
        }

        //这个不加，进入以后默认的没有给宠物衣服的时候要隐藏
        if (petData.IsBomed == true)
        {
            // This runs after dressing, so the clothes just applied are hidden as well.
            PetDressMgr.i.HidePetAllDress(objPet);
            npAI.basePetScript.SetToBomed();
        }

        // Birth is opened last, once the model, materials, effects and dress are all in place.
        Birth.Open(npAI);

        return objPet;
    }
    #endregion

    #region 根据类型生成Pet（不带外观数据）
    /// <summary>
    /// 根据类型生成Pet（不带外观数据）
    /// </summary>
    public static GameObject GeneratePetByType(int typeId, Transform tfParent, bool isCombine = false)
    {
        // This overload always uses scale 1 and a shadow, and only chooses whether meshes are
        // combined.
        return GeneratePetByType(typeId, tfParent, 1, true, isCombine);
    }


    /// <summary>
    /// 根据类型生成Pet（不带外观数据）
    /// </summary>
    public static GameObject GeneratePetByType(int typeId, Transform tfParent = null, float fScale = 1, bool bShadow = true, bool isCombine = false)
    {
        DebugTool.Log("[PetFactory.GeneratePetByType] gen pet type : ", typeId);

        int id = typeId;
        // HasId rejects id 0, unknown ids and types whose use flag is not 1. All of these build
        // type 1 instead.
        if (PetTypeCfgMgr.i.HasId(id) == false)
        {
            id = PetTypeCfgMgr.DftTypeId;
            DebugTool.LogWarning("typeId有误 生成默认狗", typeId);
        }
        PetTypeData data = PetTypeCfgMgr.i.GetDataById(id);
        string path = PET_PREFAB_PATH + data.mPrefabName;
        GameObject pet = UnityTools.Inst((GameObject)(Resources.Load(path)));
        pet.name = data.mPrefabName;
        Transform tf = pet.transform;
        // Assigning parent keeps the world pose, so the local position, rotation and scale are
        // reset next to sit the pet at the parent's origin.
        tf.parent = tfParent;
        tf.localPosition = Vector3.zero;
        tf.localEulerAngles = Vector3.zero;
        tf.localScale = fScale * Vector3.one;

        NNPetAI npAI = pet.GetComponent<NNPetAI>();

        // 增加阴影
        if (bShadow)
            GenShadow(tf);
        if (isCombine)
            PetDressMgr.i.CombineMeshes(tf.gameObject);
        return pet;
    }

    /// <summary>
    /// Places a shadow prefab child 0.1 units above the pet's origin, gives it its own material and
    /// stores it in the pet's PetModelCtrl.mTfShadow. The parent must carry PetModelCtrl, or the
    /// last line throws.
    /// </summary>
    private static void GenShadow(Transform tfParent)
    {
        GameObject shadow = UnityTools.Inst((GameObject)(Resources.Load(SHADOW_PREFAB_PATH)));
        Transform tf = shadow.transform;
        tf.parent = tfParent;
        Vector3 vPos = Vector3.zero;
        vPos.y = 0.1f;
        tf.localPosition = vPos;
        tf.localEulerAngles = Vector3.zero;
        tf.localScale = Vector3.one;

        // 缓存渲染队列
        tf.renderer.material = new Material(tf.renderer.material);

        // 引用
        tfParent.GetComponent<PetModelCtrl>().mTfShadow = tf;
    }

    #endregion

    #region 初始化材质
    /// <summary>
    /// Only the child named "skin" is searched; without it, both the return value and furMat are
    /// null. The arm renderer's materials become the body set. Every other skinned renderer under
    /// skin gets that same array, except fur parts and the eyeball. Fur renderers share the first
    /// fur array found, switched to the PetFur shader.
    /// </summary>
    static Material[] InitPetBodyMaterial(GameObject obj, out Material[] furMat)
    {

        Material[] mat = null;
        furMat = null;

        Transform tf = obj.transform.FindChild("skin");
        if (tf != null)
        {
            // The skin node must have an arm child with a SkinnedMeshRenderer; its material
            // instances are the body set.
            GameObject armObj = tf.FindChild(PET_PART_DEF.arm).gameObject;
            if (armObj.GetComponent<SkinnedMeshRenderer>() != null)
            {
                mat = armObj.GetComponent<SkinnedMeshRenderer>().materials;
            }

            for (int i = 0; i < mat.Length; i++)
            {
                string strMat = mat[i].name;
                // Instanced materials are named like "body (Instance)". Cutting at the first '('
                // leaves "body " with the trailing space kept.
                if (strMat.EndsWith("(Instance)") == true)
                {
                    int IndexOfIns = strMat.IndexOf("(");
                    strMat = strMat.Remove(IndexOfIns);
                    mat[i].name = strMat;
                }
            }


            Transform[] tfs = tf.GetComponentsInChildren<Transform>(true);
            int length = tfs.Length;
            for (int i = 0; i < length; ++i)
            {
                // GetComponentsInChildren includes tf itself. The skin node, the eyeball and any
                // fur-named node are kept out of the body set, and of these only fur nodes with a
                // renderer are changed.
                if (tfs[i] == tf || tfs[i].name == PET_PART_DEF.eyeball || tfs[i].name.Contains(PET_PART_DEF.fur) == true)
                {
                    Transform tempFur = tfs[i];
                    if (tempFur.GetComponent<SkinnedMeshRenderer>() != null && tempFur.name.Contains(PET_PART_DEF.fur))
                    {
                        // The first fur renderer in hierarchy order defines the fur array and gets
                        // the PetFur shader and a 0.95 cutoff. Later fur renderers are given that
                        // same array.
                        if (furMat == null)
                        {
                            furMat = tempFur.GetComponent<SkinnedMeshRenderer>().materials;
                            furMat[0].shader = Shader.Find("PetFur");
                            furMat[0].SetFloat("_Cutoff", 0.95f);
                        }
                        else
                        {
                            tempFur.GetComponent<SkinnedMeshRenderer>().materials = furMat;
                        }
                    }
                }
                else if (tfs[i].GetComponent<SkinnedMeshRenderer>() != null)
                {
                    // Every remaining skinned renderer, the arm included, is assigned the one body
                    // array.
                    tfs[i].GetComponent<SkinnedMeshRenderer>().materials = mat;
                }

            }
        }
        return mat;
    }

    /// <summary>
    /// Exact names from PET_PART_DEF count as skin parts, except eyeball, fur, fur1 and fur2. Any
    /// name containing "_fur" also counts, so "fur" alone does not. A null name fails every
    /// equality test and then throws at Contains.
    /// </summary>
    public static bool IsSkinPartName(string skin)
    {
        bool isSkin = false;
        if (skin == PET_PART_DEF.eye ||
            skin == PET_PART_DEF.eyelid ||
            skin == PET_PART_DEF.ear ||
            skin == PET_PART_DEF.tongue ||
            skin == PET_PART_DEF.head ||
            skin == PET_PART_DEF.chest ||
            skin == PET_PART_DEF.bottom ||
            skin == PET_PART_DEF.arm ||
            skin == PET_PART_DEF.leg ||
            skin == PET_PART_DEF.foot ||
            skin == PET_PART_DEF.tail ||
            skin.Contains("_" + PET_PART_DEF.fur)
            )
        {
            isSkin = true;
        }

        return isSkin;
    }


    /// <summary>
    /// 只是GM炼狗的时候用的方式，炼狗的时候把fbx的放大系数带上
    /// </summary>
    /// <param name="petAi"></param>
    public static void UpdatePetFbxScale(NNPetAI petAi)
    {
        if (petAi != null && petAi.gameObject != null)
        {
            // Sets the local scale to FbxScale alone, dropping any caller scale used at creation;
            // mPetData must be set.
            petAi.gameObject.transform.localScale = petAi.mPetData.FbxScale * Vector3.one;
        }
    }
    #endregion
}


/// <summary>
/// These part names are matched against child transform names in the pet model.
/// </summary>
public static class PET_PART_DEF
{
    public static string eye = "eye";
    public static string eyeball = "eyeball";
    public static string eyelid = "eyelid";
    public static string ear = "ear";
    public static string tongue = "tongue";
    public static string head = "head";
    public static string chest = "chest";
    public static string bottom = "bottom";
    public static string arm = "arm";
    public static string leg = "leg";
    public static string foot = "foot";
    public static string tail = "tail";
    public static string fur = "fur";
    public static string fur1 = "fur1";
    public static string fur2 = "fur2";
}

/// <summary>
/// GetPetModelTypeStr returns these letters.
/// </summary>
public static class PET_MODEL_DEF
{
    public static string A = "A";
    public static string B = "B";
    public static string C = "C";
    public static string D = "D";
    public static string E = "E";
    public static string F = "F";
}
