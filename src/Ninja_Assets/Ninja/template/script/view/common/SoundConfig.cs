/*
 * Collects sound asset paths as string constants, grouped by folder prefix, for calls such as
 * AudioManager.Instance.PlaySoundEffect. Because they are const, their values are copied into
 * calling code when it compiles, so code that has not been rebuilt keeps the old string. Several
 * names share one path, so editing one name does not change another that plays the same clip.
 */
using UnityEngine;

public class SoundConfig  {


    /// <summary>
    /// Same string as PopView's default openSoundPath, but PopView does not refer to this constant,
    /// so a change here does not reach it; the close sound below works the same way.
    /// </summary>
    public const string Sound_Pop_Up_Open = "UI/pop_up_open";                                                            

    public const string Sound_Pop_Up_Close = "UI/pop_up_close";                                                           

    /// <summary>
    /// Differs from Sound_Button, which plays UI/button36.
    /// </summary>
    public const string Sound_ClickBtn = "UI/button";                                                            

    public const string Sound_Click = "UI/Click";                                                                

    /// <summary>
    /// Same path as Sound_Shiny in the effect group.
    /// </summary>
    public const string Sound_ToolFinish = "UI/shiny";                                                           

    public const string Sound_LevelFinish = "UI/magicfinish";    
    public const string Sound_LevelFailed = "UI/Menu_FailError09";                                               

    public const string Sound_RopeSwing = "UI/RopeSwing";       

    /// <summary>
    /// Same path as Sound_Pencil in the effect group.
    /// </summary>
    public const string Sound_ToolDoneIcon = "UI/pencil";

    public const string Sound_Heart = "UI/heart";

    public const string Sound_Button = "UI/button36";

    public const string Sound_HdfxPopup = "UI/hd_fx_sys_popup";

    /// <summary>
    /// Same path as Sound_Button.
    /// </summary>
    public const string Sound_SelectTool = "UI/button36";

    public const string Sound_Voice27 ="UI/hannah27";



    //effect
    public const string Sound_Endoscope = "UI/endoscope_nose_pick";
    /// <summary>
    /// Repeats UI/shiny and UI/pencil from above under second names.
    /// </summary>
    public const string Sound_Shiny = "UI/shiny"; 
    public const string Sound_UnLock = "UI/KeyUnlock";
    public const string Sound_Cracking = "UI/cracking";
    public const string Sound_MagicWand = "UI/MagicWand"; 
    public const string Sound_Pencil = "UI/pencil"; 
    public const string Sound_Typing = "UI/typing";

    public const string Sound_Amazing = "UI/amazing";
    public const string Sound_GoodJob = "UI/good_job";
    public const string Sound_Great = "UI/great";
    public const string Sound_Perfect = "UI/perfect";
    public const string Sound_Lovely = "UI/lovely";
    public const string Sound_Cool = "UI/cool";
    public const string Sound_Nice = "UI/Nice";
    public const string Sound_Stunning = "UI/stunning";



    //homeView
    public const string Sound_Logohit = "LvHome/logohit";
    public const string Sound_Logo = "LvHome/logo0246";
    public const string Sound_HeartBroken = "LvHome/heartbroken";


    public const string Sound_PlayVoice = "LvHome/femaleplaybutton";

    //StoryView
    public const string Sound_Book = "LvStory/book";
    /// <summary>
    /// Story view paths live under LvStory/, with story clips numbered one to four.
    /// </summary>
    public const string Sound_Previously = "LvStory/previouslycheerleader";

    public const string Sound_Story1 = "LvStory/story1";
    public const string Sound_Story2 = "LvStory/story2";
    public const string Sound_Story3 = "LvStory/story3";
    public const string Sound_Story4 = "LvStory/story4";


    //mapView
    public const string Sound_ClickLevel = "UI/hd_fx_sys_itemplus";
    /// <summary>
    /// Map view paths live under LvMap/, except Sound_ClickLevel, which is in UI/.
    /// </summary>
    public const string Sound_BtnLv1 = "LvMap/1btn";
    public const string Sound_BtnLv2 = "LvMap/2btn";
    public const string Sound_BtnLv3 = "LvMap/3btn";
    public const string Sound_BtnLv4 = "LvMap/4btn";
    public const string Sound_BtnLv5 = "LvMap/5btn";



    // lv1
    public const string Sound_Lv1Story = "Lv1/lv1story";
    /// <summary>
    /// Level groups keep their clips under folders named Lv1/ through Lv5/.
    /// </summary>
    public const string Sound_Bell = "Lv1/Bell";
    public const string Sound_GoUp = "Lv1/GoUp";
    public const string Sound_Pickup_PaperNote4 = "Lv1/Pickup_PaperNote4";
    /// <summary>
    /// Same path as Sound_Bell.
    /// </summary>
    public const string Sound_Pickup_Bell = "Lv1/Bell";
    public const string Sound_Comb_Use = "Lv1/comb_use";
    public const string Sound_Inflate_Air_Pump = "Lv1/inflate_air_pump_6";
    public const string Sound_WaterDrop = "Lv1/water_drop";
    public const string Sound_Drink = "Lv1/Drink2";
    public const string Sound_Much_Better = "Lv1/much_better";
    public const string Sound_Phone_Msg = "Lv1/phonemsg";


    public const string Sound_Smith1 = "Lv1/smith1";
    public const string Sound_Haley1 = "Lv1/haley1";
    public const string Sound_Smith2 = "Lv1/smith2";
    public const string Sound_Haley2 = "Lv1/haley2";
    public const string Sound_Smith3 = "Lv1/smith3";
    public const string Sound_Haley3 = "Lv1/haley3";


    // lv2
    public const string Sound_Lv2Story = "Lv2/lv2story";
    public const string Sound_Facet = "Lv2/facet";
    public const string Sound_Sparkling = "Lv2/sparkling"; 
     

    // lv3
    public const string Sound_Lv3Story = "Lv3/lv3story";
    public const string Sound_Fail = "Lv3/fail";
    public const string Sound_Crowd = "Lv3/crowd"; 
    public const string Sound_Areyouready = "Lv3/areyouready";
    public const string Sound_Clapping = "Lv3/clapping";
    public const string Sound_Fly = "Lv3/fly";
    public const string Sound_Jump = "Lv3/jump";
    public const string Sound_Voice17 = "Lv3/hannah17";
    public const string Sound_Filtericon8 = "Lv3/select_filtericon8";
    public const string Sound_Filtericon2 = "Lv3/select_filtericon2";
    public const string Sound_ShortCountdown = "Lv3/ShortCountdown";
    public const string Sound_Voice39 = "Lv3/hannah39";
    public const string Sound_Voice16 = "Lv3/hannah16";
    public const string Sound_Voice41 = "Lv3/hannah41";
    public const string Sound_Jason1 = "Lv3/jason1";
    public const string Sound_Evelyn1 = "Lv3/evelyn1";
    public const string Sound_Evelyn2 = "Lv3/evelyn2";
    public const string Sound_Haley4 = "Lv3/haley4";


    // lv4
    public const string Sound_Lv4Story = "Lv4/lv4story";
    public const string Sound_FixIt = "Lv4/fixit";
    public const string Sound_Evelyn3 = "Lv4/evelyn3";
    public const string Sound_Evelyn4 = "Lv4/evelyn4";
    public const string Sound_Evelyn5 = "Lv4/evelyn5";
    public const string Sound_Evelyn6 = "Lv4/evelyn6";
    public const string Sound_Haley5 = "Lv4/haley5";
    public const string Sound_Haley6 = "Lv4/haley6";
    public const string Sound_Haley7 = "Lv4/haley7";

    //lv5
    public const string Sound_Lv5Story = "Lv5/lv5story"; 
    public const string Sound_Tearup = "Lv5/tearup";
    public const string Sound_PouringCaramel = "Lv5/PouringCaramel";
    public const string Sound_Bite = "Lv5/BITE";
    public const string Sound_NewMessage = "Lv5/New_Message_3";
    public const string Sound_Haley8 = "Lv5/haley8";
    public const string Sound_Haley9 = "Lv5/haley9";
    public const string Sound_Jason2 = "Lv5/jason2";
    public const string Sound_Jason3 = "Lv5/jason3";
    public const string Sound_Jason4 = "Lv5/jason4";
    public const string Sound_Jason5 = "Lv5/jason5";
    


}
