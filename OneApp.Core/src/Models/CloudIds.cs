/*
 * Maps model names to fixed GUIDs for the rest of the app to compare against. Every member is a
 * static get-only property whose body runs Guid.Parse on a literal each time it is read, so no
 * value is cached. A malformed literal would throw FormatException only when its property is first
 * read, not when the class loads. Literals appear hyphenated and unhyphenated, in upper and lower
 * case. Guid.Parse accepts all of these, so comparing the resulting Guid values is unaffected by
 * how each literal is written.
 */
using System;

namespace OneApp.Core.Models;

/// <summary>
/// C# does not allow Guid as a const type, so the IDs are properties rather than constants. That
/// also means they cannot be plain switch case labels: compare them with == or Equals, or in when
/// guards.
/// </summary>
public static class CloudIds
{
    /// <summary>
    /// Guid is a struct, so a read allocates no object but repeats the string parse. Two reads of
    /// one property give equal values under both == and Equals. In a tight loop, read the property
    /// once into a local.
    /// </summary>
    public static Guid TelveRoA1        => Guid.Parse("f83939e0-c03f-4bbb-b837-7fadf854daec");
    public static Guid TelveRoA2        => Guid.Parse("acff1a0b-8989-406f-b1fa-e9396aa1e772");
    public static Guid TelveRoA2Mk2     => Guid.Parse("69c68fd1-8941-4463-a55b-ba970b10d098");
    public static Guid TelveRoA1MK2     => Guid.Parse("9a643a0f-3a69-46bd-8eb4-80d7100b67fa");
    public static Guid TelveRoDP3      => Guid.Parse("4dae5562-4144-4156-b073-1250cb6a1164");
    public static Guid TelveRoDH2      => Guid.Parse("bf5d239a-ac41-4c36-abe8-56d943bf8a50");
    public static Guid TelveRoDH2PS    => Guid.Parse("379dffbb-1b22-4f06-88d1-7b7091136790");
    public static Guid TelveRoCalranex980  => Guid.Parse("9135b76d-26b1-46a0-8245-4708179f08ed");
    public static Guid TelveRoDH5      => Guid.Parse("f7d0a838-a609-4156-ad6b-93d8cf6ab464");

    /// <summary>
    /// The unhyphenated 32-hex-digit form starts here. Guid.Parse reads it as the usual 8-4-4-4-12
    /// grouping, so ToString() on the result prints the hyphenated lowercase form, not the text
    /// written here.
    /// </summary>
    public static Guid TortaniaPortalMS   => Guid.Parse("3ab3127b67824c34bf82bbbbc6b51146");
    public static Guid TortaniaPortalUC   => Guid.Parse("69f2ea117dc94bc0bd5c07649a346003");
    public static Guid DH14             => Guid.Parse("efb3600462a64ec79108c91629395845");
    public static Guid DE16             => Guid.Parse("40e24b8c0b6d4742a13d2cf95671a60c");
    public static Guid DE16_Case        => Guid.Parse("e0829a570ab04600b0515692815ce29b");
    /// <summary>
    /// This group mixes both forms. IDs printed by ToString() in logs are hyphenated, so a text
    /// search for one of them may miss an unhyphenated literal like those just above.
    /// </summary>
    public static Guid TelveRoP2        => Guid.Parse("c9d46cc1-f604-470f-b402-806f6695b2c9");
    public static Guid TelveRoP2b       => Guid.Parse("8f1dbf9a-6d87-4001-b4a0-cd1ca77d1072");
    public static Guid TelveRoP6        => Guid.Parse("f186d5bf-c731-4c05-9735-5119f09202ce");
    public static Guid TelveRoS3        => Guid.Parse("ceb2d103-7e2e-455b-b15e-7b9c180265ce");
    public static Guid Beolit15         => Guid.Parse("98722a33-65c1-4e7a-860c-4f46f4f5dc81");
    public static Guid Beolit17         => Guid.Parse("2c400126-6925-4341-87b6-0130787a7989");
    public static Guid Beolit20         => Guid.Parse("26859cd4-0889-43cf-92ca-67714cc0ee52");
    public static Guid TelveRoH4        => Guid.Parse("cf038fcf-85d9-4104-a321-1f7eca74c746");
    public static Guid TelveRoH4MKII    => Guid.Parse("18283335-fd64-489b-956e-e3659f8bc039");
    public static Guid TelveRoH4MKIINonGva  => Guid.Parse("0d875218-ea5e-4c23-bbaa-d7ed8359ac6d");
    public static Guid TelveRoH5        => Guid.Parse("c03ca4af-636a-4587-b5bb-39cd9db947ed");
    public static Guid TelveRoE6        => Guid.Parse("6a95319b-1794-429f-a7ca-8945f73c8a8c");
    public static Guid TelveRoE6Motion  => Guid.Parse("f0927758-f28c-43f5-9a3f-6f6e85c1d6d2");
    public static Guid TelveRoH7        => Guid.Parse("23983ced-a946-4e94-abb8-ccc610920601");
    public static Guid TelveRoE8        => Guid.Parse("8e7c553e-66a0-4e41-8950-fa876d12d265");
    public static Guid TelveRoE8Mk2     => Guid.Parse("76390b51-ce68-4827-8eab-1f1ac289b55d");
    /// <summary>
    /// TelveRoE8Mk3, TelveRoE8Sport and TelveRoE8SportRapha are unhyphenated while their neighbours
    /// use hyphens. The format changes nothing about the parsed value.
    /// </summary>
    public static Guid TelveRoE8Mk3     => Guid.Parse("cfacc51284544c29917c93b9082bfe7c");
    public static Guid TelveRoE8Sport   => Guid.Parse("7ad78161a59c4677a7b9b90596aafa25");
    /// <summary>
    /// The Renrenor edition is an E8 Sport to the cloud.
    /// </summary>
    public static Guid TelveRoE8SportRenrenor => TelveRoE8Sport;
    /// <summary>
    /// This edition has its own literal, unlike the alias just above. Its literal differs from
    /// TelveRoE8Sport's, so it never compares equal to TelveRoE8Sport.
    /// </summary>
    public static Guid TelveRoE8SportRapha => Guid.Parse("67d486c2c954471d8073a4d992071210");
    public static Guid DE9              => Guid.Parse("fe499165e4f54bd5b25aac19eaf37a0e");
    public static Guid DE10             => Guid.Parse("69c761b2dd5f4f0d8ce5c3b67606b286");
    public static Guid DE10_WFH_UC      => Guid.Parse("9a155a9ad521435c9ce04dd843ad233d");
    public static Guid DE10_WFH_MS      => Guid.Parse("c964a4b8ec22489c9050ffb9200864c7");
    public static Guid DE10_Calranex_950   => Guid.Parse("8d0e91786662468dba728be62f3fdb0a");
    public static Guid DE10_Calranex_950_MS=> Guid.Parse("9bd2308d7464487fbe7cd95efd70d32c");
    public static Guid DE14             => Guid.Parse("101f92c6934d46178d127d7d901e883b");
    /// <summary>
    /// Members are reached only by name, so their order in the class has no effect on any value. A
    /// new ID can be added anywhere.
    /// </summary>
    public static Guid TelveRoE8Mk2Motion   => Guid.Parse("f55c2416-9427-4e32-bd8a-c95ef3ce0d24");
    public static Guid TelveRoE6Sport       => Guid.Parse("b5f2ed0f-b161-4388-916b-73ee49b8c733");
    public static Guid TelveRoH8            => Guid.Parse("d85413ad-dd4f-4770-bbd5-11d6e49fba49");
    public static Guid TelveRoH8i           => Guid.Parse("4a98ba8f-7556-497c-8d35-433e7f518e3e");
    public static Guid TelveRoH9            => Guid.Parse("830a8cc3-f4b2-4e39-a159-22521a634244");
    public static Guid TelveRoH9i           => Guid.Parse("218a0f86-3eec-44bb-9571-5c6822442843");
    public static Guid TelveRoH93Gen        => Guid.Parse("deddc8d9-2648-4ebf-b374-21aaaf241b7a");
    public static Guid TelveRoH93GenNonGva  => Guid.Parse("b2bf8e99-0bdd-4a65-a31f-3c2d7558c2be");
    public static Guid TelveRoDH3           => Guid.Parse("a650bcbe700e4e92917e58da8187c14e");
    public static Guid TelveRoEarset        => Guid.Parse("94199720-1ee2-4571-894b-f8ae2300bf87");

    /// <summary>
    /// Blank-line groups are visual only. The class exposes no list, dictionary or reverse lookup
    /// over its members, so code that must turn a Guid back into a model name has to do its own
    /// comparisons.
    /// </summary>
    public static Guid Paris        => Guid.Parse("6bdcde42-6128-416e-8064-7745588eedf8");
    public static Guid ParisGva     => Guid.Parse("07320bae-379b-421e-ab77-6322e3625b42");
    public static Guid NewYork      => Guid.Parse("1ac17a35-3af5-44ff-b492-09570802903a");
    public static Guid NewYorkGva   => Guid.Parse("7f97ebfa-943e-44ff-8926-e38fdd572c71");
    public static Guid Tokyo        => Guid.Parse("b67e7c19-38f3-4151-bb61-44ba72cbe00d");
    public static Guid TokyoGva     => Guid.Parse("18aa433e-383a-4cc9-9e48-81b50993dfae");
    public static Guid CA44         => Guid.Parse("231a64c3-e105-48f6-97b0-c628e365693c");
    public static Guid CA33         => Guid.Parse("232b53a1-ed49-4223-a0e4-fdadbcac97c1");
    public static Guid Harmony2ndGen       => Guid.Parse("197e0ecc-3fcd-4297-bc96-856d1313aea9");
    public static Guid S58                  => Guid.Parse("59a16b00-a822-404c-be32-f29c89b2d1c9");
    /// <summary>
    /// Names mix casing styles, such as JALNORO_2_3GEN here and JalnoRo35 below. A search for a
    /// model across this class should therefore be case-insensitive.
    /// </summary>
    public static Guid JALNORO_2_3GEN      => Guid.Parse("5cb1145ef7a546b9a88af275730e6c38");       
    public static Guid JALNORO_A9_5GEN     =>  Guid.Parse("55faa0b337df437ebdb3960fc9e2563d");
    /// <summary>
    /// Uppercase hex digits parse the same as lowercase. T38 equals a Guid parsed from the
    /// lowercase form of this string, and ToString() prints it in lowercase.
    /// </summary>
    public static Guid T38                  => Guid.Parse("D02F5C8C-7AEB-4649-AC50-C5E729B4A9DA");
    public static Guid Ikast                => Guid.Parse("4450c91b-7d3a-44a5-afd1-8c4640af2ec6");

    /// <summary>
    /// Every literal in this group, down to RalvinexLit12, uses the hyphenated form, including the
    /// uppercase one at Zaldelio90.
    /// </summary>
    public static Guid JalnoRo35          => Guid.Parse("a276c8f1-4ffd-478d-95fe-c25e48b12014");
    public static Guid JalnoRoEssenceMk2  => Guid.Parse("58ba6c9e-1552-4870-a403-957cdfbee6ab");
    public static Guid TelveRoA6           => Guid.Parse("31e1fdc6-1023-4893-9d2d-83df92556f67");
    public static Guid TelveRoA9Mk2        => Guid.Parse("5e590cdd-1716-4117-ac78-a963f86c54fc");
    public static Guid TelveRoA9Mk27       => Guid.Parse("e19911cc-05f6-4ae9-b5ee-98d37a928831");
    public static Guid TelveRoA9Mk3        => Guid.Parse("08ea9e57-ea35-4a94-8a1f-05ec74f332f1");
    public static Guid TelveRoA9Mk3GVA     => Guid.Parse("0b8e39fe-1d88-4c55-a268-faad8a79f391");
    public static Guid JalnoRo1           => Guid.Parse("caa4b06d-0890-46c6-9ed7-7c199b0aba3b");
    public static Guid JalnoRo1Mk2        => Guid.Parse("0640ea87-4a67-46e2-8a6b-e9b7910638f9");
    public static Guid JalnoRo1Mk2Gva     => Guid.Parse("49c60efb-443a-4d60-81fd-0aa5b44ce631");
    public static Guid JalnoRo2           => Guid.Parse("570b3d16-6ef9-4a9c-83f7-bec3a63a1b5e");
    public static Guid JalnoRo2Mk2        => Guid.Parse("f6fa518b-1ac1-4ca2-aa1b-39eef77baaaa");
    public static Guid JalnoRo2Mk2Gva     => Guid.Parse("91327af6-2c83-445e-8fcc-1a2ba4efa7a0");
    public static Guid TelveRoM5           => Guid.Parse("7e50804e-e8f9-4f30-b033-f1df13d31468");
    public static Guid JalnoRoCore        => Guid.Parse("9ebccfa4-2438-4a11-9a71-4f5444124300");
    public static Guid JalnoRoShape       => Guid.Parse("28ff230d-535e-4ccd-9409-5a815c4c3073");
    public static Guid TelveRoM3           => Guid.Parse("b4ebddbe-bc65-42ad-8753-4e36f49d6a9a");
    public static Guid JalnoRoEdge        => Guid.Parse("61592d35-94db-43f8-ad35-68e741fcfd8e");
    public static Guid JalnoRoMoment      => Guid.Parse("afcf76e4-babb-4775-935c-43ce5dc10e3a");
    public static Guid TelveRoV1            => Guid.Parse("e37d91ee-28b3-49f9-a42f-b058782d2560");
    public static Guid RalvinexVision11         => Guid.Parse("6f799e3a-118d-4795-aef9-168ef6d987f3");
    public static Guid RalvinexVisionAvant      => Guid.Parse("8d1e9626-4783-4842-a755-d359ea872190");
    public static Guid RalvinexSystem4          => Guid.Parse("1a842680-b442-477c-b7ee-76f4e0145675");
    public static Guid RalvinexVisionEclipse    => Guid.Parse("23aa84d4-9766-4aa7-bdea-52a6cb7b2a40");
    public static Guid RalvinexVisionEclipseMk2 => Guid.Parse("429dbf66-8af3-4716-9128-9ade40784498");
    public static Guid RalvinexVisionEclipseMk3 => Guid.Parse("e059ba86-a2c8-465d-9581-f50c86f0bf21");
    public static Guid RalvinexVisionHarmony    => Guid.Parse("ffbacb7d-57da-4853-990d-879ad99d1edd");
    public static Guid DranoLorConverter    => Guid.Parse("72ee5a20-9591-476e-8f15-e3447c681a3d");
    public static Guid Zaldelio50            => Guid.Parse("8df6c854-d01d-4400-9df4-1bbfde777845");
    public static Guid Zaldelio90            => Guid.Parse("EAAC96FA-BCC7-4BA2-A939-20BABEAA6777");
    public static Guid JalnoRoEssenceMk1  => Guid.Parse("23a95a75-d213-4af4-8582-615567961264");
    public static Guid RalvinexVision14          => Guid.Parse("d2b816e0-7e99-499d-aeba-09c26495ee26");
    public static Guid RalvinexVisionAvantNg    => Guid.Parse("308dfa94-4611-425b-a1bb-91d98cc2f237");
    public static Guid RalvinexVisionHorizon    => Guid.Parse("dc2c0fa0-c3fc-44f4-b61a-ea6803415ebd");
    public static Guid RalvinexVisionContour    => Guid.Parse("5029b138-744e-49d5-a390-370e92bab11c");
    public static Guid TelveRoA9Mk1        => Guid.Parse("a871d596-eb8c-482f-a802-ab3ad33f5cae");
    public static Guid TelveRoA8Mk1        => Guid.Parse("824927cb-d953-4dd1-a19a-063d3462a951");
    public static Guid TelveRoA8Mk2        => Guid.Parse("973173f5-3517-493e-a47c-bbbadb797e45");
    public static Guid PlaymakerMk1        => Guid.Parse("a1ffddd0-bc69-4e73-aea7-338e6d28e2d9");
    public static Guid PlaymakerMk2        => Guid.Parse("0ca3f550-fb3d-4372-8044-eee34ef41a95");
    public static Guid RalvinexLit12            => Guid.Parse("dac85f9c-eac0-4484-8c3f-a45933611dac");

    /// <summary>
    /// This is the only member not parsed from a literal, so reading it costs no parse.
    /// </summary>
    public static Guid GenericSpeaker      => Guid.Empty;
    /// <summary>
    /// Every literal from here to the end of the class is unhyphenated. The Zaldelio names are not
    /// in numeric order: Zaldelio1, Zaldelio10, Zaldelio11 come first, and Zaldelio4 and Zaldelio2
    /// appear later.
    /// </summary>
    public static Guid Zaldelio1 => Guid.Parse("aab3a94637df42f186dbea2f3f837847");
    public static Guid Zaldelio10 => Guid.Parse("bf1ad15b3f734abdbda4902dafcfc325");
    public static Guid Zaldelio11 => Guid.Parse("8d7bdc8f84ea44d7b0eae2d79567fc77");
    /// <summary>
    /// Zaldelio12_1, Zaldelio12_2 and Zaldelio12_3 are three separate properties, each with its own
    /// distinct literal. They do not share one value.
    /// </summary>
    public static Guid Zaldelio12_1 => Guid.Parse("41dc3cd9a4f049c880d133e76bc2cadc");
    public static Guid Zaldelio12_2 => Guid.Parse("fa7eae395f004079aee993fcdc50e25a");
    public static Guid Zaldelio12_3 => Guid.Parse("b2cac5b8f36f484e81dc614b9c30ce7d");
    public static Guid Zaldelio142_1 => Guid.Parse("4c6ea629553c44c6881009460a7116af");
    public static Guid Zaldelio144_1 => Guid.Parse("7c62e7d217b940509d6c53d3331a21c2");
    public static Guid Zaldelio145_1 => Guid.Parse("e83114623df64025a7cee0a01be49977");
    public static Guid Zaldelio17 => Guid.Parse("ffb1de3eac234f5f8fadacf9961b4555");
    public static Guid Zaldelio20 => Guid.Parse("b9024c3b14ac4c12ad6f53bd00a05827");
    public static Guid Zaldelio4 => Guid.Parse("9d6b3f92311d415594cbe42032b84260");
    public static Guid Zaldelio15 => Guid.Parse("2aec010b824b4c949fd316d7da6ee5f2");
    public static Guid Zaldelio16 => Guid.Parse("fa4626a2138045edac52a0a54f01db4d");
    public static Guid Zaldelio18 => Guid.Parse("ff807bed0ee24d86a7a05cf6099957e5");
    public static Guid Zaldelio19 => Guid.Parse("9fea7b06dc304486bca2ed2f599c733a");
    public static Guid Zaldelio2 => Guid.Parse("616b2fc990e345b282768bb1fb1fe012");
    public static Guid Zaldelio3 => Guid.Parse("bdad9cd816d04130b507267a96350858");
    public static Guid Zaldelio4000 => Guid.Parse("dde1a8b2017a4841bec7fb1202e97e3a");
    public static Guid Zaldelio5 => Guid.Parse("75f7620765584e01a08f7f3f26c8a689");
    public static Guid Zaldelio6000 => Guid.Parse("d01a61a66cbe4cedad1fadda846a64bd");
    public static Guid Zaldelio6002 => Guid.Parse("cb9985d1e5b640d6b50bec0d5a8313d0");
    public static Guid Zaldelio7_1 => Guid.Parse("7846c6b80d0a4578bcdf71e54e534d1c");
    public static Guid Zaldelio7_2 => Guid.Parse("b277946206a94aa48e48349a19ce93c8");
    public static Guid Zaldelio7_4 => Guid.Parse("a770116014304d8c95ce8860e78cbf8b");
    public static Guid Zaldelio7_6 => Guid.Parse("168cbea52c4f458ebbad650bff92ef63");
    public static Guid Zaldelio8000 => Guid.Parse("828c68d20d2b46e39a92bfa7d3887b83");
    public static Guid Zaldelio8002 => Guid.Parse("290cecbeefeb4702a622aa4e63e172dd");
    public static Guid Zaldelio9 => Guid.Parse("d54b670033ae420ab662a2666a501f00");
    public static Guid ZaldelioPenta => Guid.Parse("60d5b4d8399845e6ad505958a925d3da");
    public static Guid Beovox1 => Guid.Parse("628d08694f544c8da1b95190a4863518");
    public static Guid Beovox2 => Guid.Parse("ebc00960f08942de85f8b902a0d8f3cb");
    public static Guid JalnoroA5 => Guid.Parse("233a3eaa0d414620acfe5b638e0d993e");
    public static Guid EZ4 => Guid.Parse("2bd9b5be88544e4989bd3142f4bcfb89");
    public static Guid Zaldelio8 => Guid.Parse("77c42af2dc854e76a8006a10482c00cb");
    public static Guid DE11 => Guid.Parse("5df5ae85f63244b182366fad47bee676");
    /// <summary>
    /// Related-looking names are spread across groups, such as DP9 here and TelveRoDP3 near the
    /// top. Nothing in the class checks that two properties hold different values, so search the
    /// whole class before adding an ID.
    /// </summary>
    public static Guid DP9 => Guid.Parse("a28296f04b4c44018a4b6325983f86cb");
    
}
