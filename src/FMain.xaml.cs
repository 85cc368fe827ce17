/*
 * Runs a batch test against a remote service from a WPF window: its button handler builds
 * fixed-width sample records for each stream type, sends each set twice in two forms, and saves
 * every reply to disk. The records are first wrapped in one XML envelope and posted through
 * IntegrateEncapsulatedStream, then sent raw with a type name through IntegrateStream after an
 * identifier inside them is raised by one, so the raw copy carries a different identifier from the
 * wrapped one. Two data sets go through this cycle in turn: the plain set, then the smaller
 * MereEnfant set. One client is opened once, used for every call in sequence, and then closed or
 * aborted, after which the result folder next to the executable is opened.
 */
namespace Defis.ServiceClient
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.ServiceModel;
    using System.Windows;
    using System.Windows.Controls;
    using Defis.ServiceClient.DefisServiceReference;
    using System.Text;

    /// <summary>
    /// Logique d'interaction pour FMain.xaml
    /// </summary>
    public partial class FMain : Window
    {
        /// <summary>
        /// Window constructor; it only loads the markup, and all service work waits until the
        /// button handler runs.
        /// </summary>
        public FMain()
        {
            // Builds the element tree declared in FMain.xaml; no named element from the markup can
            // be used before this call.
            this.InitializeComponent();
        }

        /// <summary>
        /// Sends every sample stream to the service one call at a time, writing each reply to its
        /// own file under the result folder. The calls run strictly in source order on one client,
        /// each waiting for its reply. An exception from any call or file write skips all remaining
        /// calls, but files already written stay on disk. Whether the run succeeds or an exception
        /// is caught, the folder is opened at the end.
        /// </summary>
        private void btTest_Click(object sender, RoutedEventArgs e)
        {
            #region Content

            // RSS 
            const string rssContent =
                @"1126M021 1171019907919720171500000036          H150000000000000003615000036  130520051CHR108100320158 120320156194360000000        000200001S2221           020222               000000    00   S0640   S2710   12032015JVJF005-0001       01
1126M021 1171019907919720171500000036          H150000000000000003615000361  130520051REA1081203201561140320156194360000000        000200001S2221           020222               000000    00   S0640   S2710   13032015JVJF005-0001       01
1126M021 1171019907919720171500000036          H150000000000000003615000362  130520051CHR1081403201561150320156194360000000        000200001S2221           020222               000000    00   S0640   S2710   15032015JVJF005-0001       01
1126M021 1171019907919720171500000036          H150000000000000003615000363  130520051STF 081503201561160320156194360000000        000200001S2221           020222               000000    00   S0640   S2710   16032015JVJF005-0001       01
1126M021 1171019907919720171500000036          H150000000000000003615000364  130520051CHR1081603201561170320156194360000000        000200001S2221           020222               000000    00   S0640   S2710   17032015JVJF005-0001       01
1126M021 1171019907919720171500000036          H150000000000000003615000365  130520051REA1081703201561190320156194360000000        000200001S2221           020222               000000    00   S0640   S2710   18032015JVJF005-0001       01
1126M021 1171019907919720171500000036          H150000000000000003615000366  130520051CHR1081903201561250320158 94360000000        000200001S2221           020222               000000    00   S0640   S2710   20032015JVJF005-0001       01";
            
            // VID-HOSP
            const string vidhospContent =
                @"1600426220048060110130520051H1500000000000000036V0100A10001 0000100000227740000028800000020629500000000257869080000                      100320150000000000 15031003610003489881          000000000          0                000000F1003201525032015000000                                          000000000000000000000000000000113703100320152403201501515000227250000000000000";
            
            // FICHCOMPMED
            const string fichcompmedContent =
                @"99079197206H1500000000000000036120320159260599        000000200000004267801                              
99079197206H1500000000000000036120320159220097        000000100000006090501                              
99079197206H1500000000000000036120320159258088        000000200000000150601                              ";
            // Same fixed-width line layout as the FICHCOMPMED block above, but sent under its own
            // stream type, fichcompmedatu when wrapped and FICHCOMPMEDATU when raw. These verbatim
            // literals keep their trailing spaces and the source file's line breaks as part of the
            // content, so an editor that trims trailing whitespace or changes line endings changes
            // what the service receives.
            const string fichcompmedatuContent =
                @"99079197209H1500000000000000036220320159025697        000000200000004267801                              
99079197209H1500000000000000036220320159243810        000000100000006090501                              
99079197209H1500000000000000036220320159243968        000000200000000150601                              ";
            // Two-line block in the same layout, sent as fichcompmedthrombo when wrapped and
            // FICHCOMPMEDTHROMBO when raw. Like the other multi-line literals, each embedded line
            // break is sent as is.
            const string fichcompmedthromboContent =
                @"99079197210H1500000000000000036150320159088249        000000200000004267801                              
99079197210H1500000000000000036150320159227774        000000200000000150601                              ";

            // FICHCOMPPIP    
            const string fichcomppipContent =
                @"99079197251H1500000000000000036                          PIP                                ";

            // FICHCOMPORP
            const string fichcomporpContent =
                @"99079197252H1500000000000000036                          ORPHA1                             ";

            // FICHCOMPDMI
            const string fichcompdmiContent =
                @"99079197202H1500000000000000036          18032015        3104496        00000000010000550000";

            // FICHCOMPDIP
            const string fichcompdipContent =
                @"99079197207H1500000000000000036          1403201514032015DIP            0000000001          ";

            // FICHCOMPPO
            const string fichcomppoContent =
                @"99079197203H1500000000000000036          14032015        PO1            0000000001          
99079197203H1500000000000000036          14032015        PO6            0000000001          ";

            // FICHCOMPPIE    
            const string fichcomppieContent =
                @"99079197204H150000000000000003600000000011203201514032015REA            00000010000000000000";

            // STATEREQUEST  
            const string staterequestContent = @"H1500000000000000036";

            // FOLDERSTATEREQUEST
            const string folderstaterequestContent = @"VDFD0101201531122015";

            // MANAGEREJECT
            const string managerejectContent = @"H1500000000000000036C";

            // VALIDREQUEST
            const string validrequestContent = @"H1500000000000000036";

            // DELETIONREQUEST
            const string deletionrequestContent = @"FICHCOMPMED  H1500000000000000036        92605990000000000000000";





            // RSS 
            const string rssContentME =
                @"1114Z02A 11710199079197201714000110015         H15BBM0000000000100100100114  010319842MAT 08070320158 130320158 9436000003913062014000100002O898               222                              Z3710   08032015AFLB010-00041      0108032015JQGD012-0001       01
1114Z02A 11710199079197201714002110015         H15BBM0000000000100100102114  130320152MAT 08130320158 130320158 94360200039        000100000Z383               222                              Z383    
1114Z02A 11710199079197201714001110015         H15BBM0000000000100101001114  130320151MAT 08130320158 130320158 94360200039        000100000Z383               222                              Z383    
";

            // VID-HOSP
            const string vidhospContentME =
                @"2840326220090800110010319842H15BBM00000000001001V0090R30  1 0000100000000000000000000000021871300000000218713100000H15BBM000000000010011 070320150000000000 150307101100034898810                000000000000000 0703201513032015          000000                                          0000000000000000000000000000000";

            // FICHCOMPMED

            const string fichcompmedContentME =
                @"99079197206H15BBM0000000000100108032015        9258088000000100000000229731                              
99079197206H15BBM0000000000100108032015        9269229000000100000000081201                              
99079197206H15BBM0000000000100108032015        9318910000000100000000565601                              ";

            // FICHCOMPDMI
            const string fichcompdmiContentME =
                @"99079197202H15BBM00000000001001000000000108032015        3186554        00000000010000960500";

            // FICHCOMPDIP
            const string fichcompdipContentME =
                @"99079197207H15BBM0000000000100100000000010803201508032015DIP            00000000020000000000";

            // FICHCOMPPO
            const string fichcomppoContentME =
                @"99079197203H15BBM0000000000100100000000010803201508032015PO4            00000000010000000000";

            // FICHCOMPPIE    
            const string fichcomppieContentME =
                @"99079197204H15BBM0000000000100100000000010803201508032015REA            00000010000000000000";

            // STATEREQUEST  
            const string staterequestContentME = @"H15BBM00000000001001";

            // FOLDERSTATEREQUEST
            const string folderstaterequestContentME = @"VDFD0101201531122015";

            // MANAGEREJECT
            const string managerejectContentME = @"H15BBM00000000001001C";

            // VALIDREQUEST
            const string validrequestContentME = @"H15BBM00000000001001";

            // DELETIONREQUEST
            const string deletionrequestContentME = @"FICHCOMPMED  H15BBM00000000001001        91940460000000000000000";

            #endregion

            #region encapsulation

            // Envelope shared by every wrapped call: @streamtype@ is replaced by the type name and
            // @streamcontent@ by the raw record text. For example, staterequest gives
            // <streamtype>staterequest</streamtype> and
            // <content><![CDATA[H1500000000000000036]]></content>. The content sits inside CDATA,
            // so it must not contain the sequence ]]>, or the envelope stops being well-formed
            // XML. The declaration names Windows-1252, while the caller sends a .NET string and
            // lets the binding encode it.
            const string encapsulatedContent = @"<?xml version=""1.0"" encoding=""Windows-1252"" standalone=""yes""?><defistream><streamtype>@streamtype@</streamtype><user>ATIH</user><content><![CDATA[@streamcontent@]]></content></defistream>";

            // The type placeholder is replaced first and the content second, so any text inside a
            // record that happens to read @streamtype@ is left untouched. Each Replace returns a
            // new string, and the template constant stays reusable for every line below.
            string rssEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"rss").Replace(@"@streamcontent@", rssContent);
            string vidhospEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"vidhosp").Replace(@"@streamcontent@", vidhospContent);
            string fichcompmedEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"fichcompmed").Replace(@"@streamcontent@", fichcompmedContent);
            string fichcompmedatuEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"fichcompmedatu").Replace(@"@streamcontent@", fichcompmedatuContent);
            string fichcompmedthromboEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"fichcompmedthrombo").Replace(@"@streamcontent@", fichcompmedthromboContent);
            string fichcomppipEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"fichcomppip").Replace(@"@streamcontent@", fichcomppipContent);
            string fichcomporpEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"fichcomporp").Replace(@"@streamcontent@", fichcomporpContent);
            string fichcompdmiEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"fichcompdmi").Replace(@"@streamcontent@", fichcompdmiContent);
            string fichcomppieEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"fichcomppie").Replace(@"@streamcontent@", fichcomppieContent);
            string fichcompdipEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"fichcompdip").Replace(@"@streamcontent@", fichcompdipContent);
            string fichcomppoEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"fichcomppo").Replace(@"@streamcontent@", fichcomppoContent);

            // The request kinds (state, folder state, validation, deletion, reject handling) use
            // the same envelope as the data streams; only their content is shorter, for example
            // the bare 20-character identifier for staterequest and validrequest.
            string staterequestEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"staterequest").Replace(@"@streamcontent@", staterequestContent);
            string folderstaterequestEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"folderstaterequest").Replace(@"@streamcontent@", folderstaterequestContent);
            string validrequestEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"validrequest").Replace(@"@streamcontent@", validrequestContent);
            string deletionrequestEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"deletionrequest").Replace(@"@streamcontent@", deletionrequestContent);
            string managerejectEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"managereject").Replace(@"@streamcontent@", managerejectContent);

            // Second data set. It uses its own identifier H15BBM00000000001001 and covers fewer
            // stream types than the first set: there are no fichcompmedatu, fichcompmedthrombo,
            // fichcomppip or fichcomporp streams here. Its rss literal ends with a line break
            // after the third record, so the wrapped content ends with that break too.
            string rssMereEnfantEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"rss").Replace(@"@streamcontent@", rssContentME);
            string vidhospMereEnfantEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"vidhosp").Replace(@"@streamcontent@", vidhospContentME);
            string fichcompmedMereEnfantEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"fichcompmed").Replace(@"@streamcontent@", fichcompmedContentME);
            string fichcompdmiMereEnfantEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"fichcompdmi").Replace(@"@streamcontent@", fichcompdmiContentME);
            string fichcomppieMereEnfantEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"fichcomppie").Replace(@"@streamcontent@", fichcomppieContentME);
            string fichcompdipMereEnfantEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"fichcompdip").Replace(@"@streamcontent@", fichcompdipContentME);
            string fichcomppoMereEnfantEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"fichcomppo").Replace(@"@streamcontent@", fichcomppoContentME);

            // Request envelopes for the second set. The folderstaterequest content is identical to
            // the first set's, so those two calls send the same payload.
            string staterequestMereEnfantEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"staterequest").Replace(@"@streamcontent@", staterequestContentME);
            string folderstaterequestMereEnfantEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"folderstaterequest").Replace(@"@streamcontent@", folderstaterequestContentME);
            string validrequestMereEnfantEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"validrequest").Replace(@"@streamcontent@", validrequestContentME);
            string deletionrequestMereEnfantEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"deletionrequest").Replace(@"@streamcontent@", deletionrequestContentME);
            string managerejectMereEnfantEncapsulated = encapsulatedContent.Replace(@"@streamtype@", @"managereject").Replace(@"@streamcontent@", managerejectContentME);

            #endregion encapsulation

            // Result folder is "result" beside the entry assembly's file, with a trailing
            // backslash so file names can be appended directly. Assembly.GetEntryAssembly() refers
            // to the running executable here.
            string directoryCase1 =
                Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\" + "result" + "\\";

            // Directory.CreateDirectory also succeeds when the folder already exists, so the
            // Exists test only avoids a redundant call. Every WriteAllText below depends on the
            // folder being present.
            if (!Directory.Exists(directoryCase1))
                Directory.CreateDirectory(directoryCase1);

            // The endpoint address and binding come from the application configuration entry with
            // this name; construction fails if that entry is absent. The client is declared
            // outside the try so that the catch blocks can abort it.
            DefiServerServiceClient client =
                new DefiServerServiceClient("BasicHttpBinding_IDefiServerService");
            // Reused for every reply; each call overwrites the previous value after that value has
            // been written to disk.
            string retour = string.Empty;

            try
            {
                // Credentials must be set before Open; once the client is opened, WCF makes
                // ClientCredentials read-only and changing it throws.
                client.ClientCredentials.UserName.UserName = "utilisateur1";
                client.ClientCredentials.UserName.Password = "<password>";

                // Opens the channel explicitly once, so every call below reuses it instead of
                // opening it implicitly on the first call.
                client.Open();

                // Pattern for the whole first pass: send one wrapped stream, then write the reply
                // string to a .xml file named after its type. WriteAllText replaces any file of
                // the same name left by a previous run.
                retour = client.IntegrateEncapsulatedStream(rssEncapsulated);
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedRssContent.xml", retour, Encoding.Default);
                
                retour = client.IntegrateEncapsulatedStream(vidhospEncapsulated);
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedVidhospContent.xml", retour, Encoding.Default);
                
                retour = client.IntegrateEncapsulatedStream(fichcompmedEncapsulated);
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompMedContent.xml", retour, Encoding.Default);
                
                retour = client.IntegrateEncapsulatedStream(fichcompmedatuEncapsulated);
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompMedAtuContent.xml", retour, Encoding.Default);
                
                retour = client.IntegrateEncapsulatedStream(fichcompmedthromboEncapsulated);
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompMedThromboContent.xml", retour, Encoding.Default);
                
                retour = client.IntegrateEncapsulatedStream(fichcomppipEncapsulated);
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompPipContent.xml", retour, Encoding.Default);
                
                retour = client.IntegrateEncapsulatedStream(fichcomporpEncapsulated);
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompOrpContent.xml", retour, Encoding.Default);
                
                retour = client.IntegrateEncapsulatedStream(fichcompdmiEncapsulated);
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompDmiContent.xml", retour, Encoding.Default);
                
                retour = client.IntegrateEncapsulatedStream(fichcomppieEncapsulated);
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompPieContent.xml", retour, Encoding.Default);
                
                retour = client.IntegrateEncapsulatedStream(fichcompdipEncapsulated);
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompDipContent.xml", retour, Encoding.Default);
                
                retour = client.IntegrateEncapsulatedStream(fichcomppoEncapsulated);
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompPoContent.xml", retour, Encoding.Default);
                
                // Requests are sent only after all data streams of the set, in this order:
                // validation, state, folder state, deletion, then reject handling. The same order
                // is kept in every pass below.
                retour = client.IntegrateEncapsulatedStream(validrequestEncapsulated);
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedvalidrequestContent.xml", retour, Encoding.Default);
                
                retour = client.IntegrateEncapsulatedStream(staterequestEncapsulated);
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedstaterequestContent.xml", retour, Encoding.Default);
                
                retour = client.IntegrateEncapsulatedStream(folderstaterequestEncapsulated);
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedfolderstaterequestContent.xml", retour, Encoding.Default);
                
                retour = client.IntegrateEncapsulatedStream(deletionrequestEncapsulated);
                File.WriteAllText(directoryCase1 + "Cas1_encapsulateddeletionrequestContent.xml", retour, Encoding.Default);
                
                retour = client.IntegrateEncapsulatedStream(managerejectEncapsulated);
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedmanagerejectContent.xml", retour, Encoding.Default);

                // Now the non encapsulated versions.
                retour = client.IntegrateStream(
                    @"rss", 
                    rssContent
                        .Replace(@"H1500000000000000036", @"H1500000000000000037")
                        .Replace(@"00000036          ", @"00000037          "));
                // Raw rss pass: before sending, two Replace calls turned H1500000000000000036 into
                // H1500000000000000037 and, in the header run "00000036" plus ten spaces, 36 into
                // 37. Replace changes every occurrence, so all seven rss lines are altered. The
                // reply goes to a .dat file so that it does not overwrite the .xml result of the
                // wrapped call.
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedRssContent.dat", retour, Encoding.Default);

                // The raw call takes the type name as a separate argument instead of inside an
                // envelope. Names are passed in the casing written at each call (VIDHOSP here,
                // lowercase rss and fichcomppo elsewhere), and nothing here normalises them.
                retour = client.IntegrateStream(
                    @"VIDHOSP",
                    vidhospContent
                        .Replace(@"H1500000000000000036", @"H1500000000000000037"));
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedVidhospContent.dat", retour, Encoding.Default);

                // Every FICHCOMPMED line starts with the same identifier, so all three lines are
                // raised from ...36 to ...37 by a single Replace.
                retour = client.IntegrateStream(
                    @"FICHCOMPMED",
                    fichcompmedContent
                        .Replace(@"H1500000000000000036", @"H1500000000000000037"));
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompMedContent.dat", retour, Encoding.Default);

                retour = client.IntegrateStream(
                    @"FICHCOMPMEDATU",
                    fichcompmedatuContent
                        .Replace(@"H1500000000000000036", @"H1500000000000000037"));
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompMedAtuContent.dat", retour, Encoding.Default);

                retour = client.IntegrateStream(
                    @"FICHCOMPMEDTHROMBO",
                    fichcompmedthromboContent
                        .Replace(@"H1500000000000000036", @"H1500000000000000037"));
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompMedThromboContent.dat", retour, Encoding.Default);

                retour = client.IntegrateStream(
                    @"FICHCOMPPIP",
                    fichcomppipContent
                        .Replace(@"H1500000000000000036", @"H1500000000000000037"));
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompPipContent.dat", retour, Encoding.Default);

                retour = client.IntegrateStream(
                    @"FICHCOMPORP",
                    fichcomporpContent
                        .Replace(@"H1500000000000000036", @"H1500000000000000037"));
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompOrpContent.dat", retour, Encoding.Default);

                retour = client.IntegrateStream(
                    @"FICHCOMPDMI",
                    fichcompdmiContent
                        .Replace(@"H1500000000000000036", @"H1500000000000000037"));
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompDmiContent.dat", retour, Encoding.Default);

                retour = client.IntegrateStream(
                    @"FICHCOMPPIE",
                    fichcomppieContent
                        .Replace(@"H1500000000000000036", @"H1500000000000000037"));
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompPieContent.dat", retour, Encoding.Default);

                retour = client.IntegrateStream(
                    @"FICHCOMPDIP",
                    fichcompdipContent
                        .Replace(@"H1500000000000000036", @"H1500000000000000037"));
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompDipContent.dat", retour, Encoding.Default);

                // Type name in lowercase like the wrapped calls, unlike the uppercase FICHCOMP
                // names just above.
                retour = client.IntegrateStream(
                    @"fichcomppo",
                    fichcomppoContent
                        .Replace(@"H1500000000000000036", @"H1500000000000000037"));
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedFichcompPoContent.dat", retour, Encoding.Default);

                // validrequest content is exactly the identifier, so after the Replace the payload
                // is H1500000000000000037.
                retour = client.IntegrateStream(
                    @"validrequest",
                    validrequestContent
                        .Replace(@"H1500000000000000036", @"H1500000000000000037"));
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedvalidrequestContent.dat", retour, Encoding.Default);

                retour = client.IntegrateStream(
                    @"staterequest",
                    staterequestContent
                        .Replace(@"H1500000000000000036", @"H1500000000000000037"));
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedstaterequestContent.dat", retour, Encoding.Default);

                // folderstaterequest content does not contain H1500000000000000036, so this
                // Replace returns the text unchanged and the raw call sends the same content as
                // the wrapped one.
                retour = client.IntegrateStream(
                    @"folderstaterequest",
                    folderstaterequestContent
                        .Replace(@"H1500000000000000036", @"H1500000000000000037"));
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedfolderstaterequestContent.dat", retour, Encoding.Default);

                // The identifier sits in the middle of the deletion line, after the padded
                // FICHCOMPMED type field; Replace finds it anywhere in the string, so only that
                // field changes.
                retour = client.IntegrateStream(
                    @"deletionrequest",
                    deletionrequestContent
                        .Replace(@"H1500000000000000036", @"H1500000000000000037"));
                File.WriteAllText(directoryCase1 + "Cas1_encapsulateddeletionrequestContent.dat", retour, Encoding.Default);

                // The trailing C after the identifier is kept: H1500000000000000036C becomes
                // H1500000000000000037C.
                retour = client.IntegrateStream(
                    @"managereject",
                    managerejectContent
                        .Replace(@"H1500000000000000036", @"H1500000000000000037"));
                File.WriteAllText(directoryCase1 + "Cas1_encapsulatedmanagerejectContent.dat", retour, Encoding.Default);

                // Second pass starts: the MereEnfant set is wrapped and sent in the same way, with
                // its replies written to files prefixed CasMereEnfant_.
                retour = client.IntegrateEncapsulatedStream(rssMereEnfantEncapsulated);
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedRssContent.xml", retour, Encoding.Default);

                retour = client.IntegrateEncapsulatedStream(vidhospMereEnfantEncapsulated);
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedVidhospContent.xml", retour, Encoding.Default);

                retour = client.IntegrateEncapsulatedStream(fichcompmedMereEnfantEncapsulated);
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedFichcompMedContent.xml", retour, Encoding.Default);

                retour = client.IntegrateEncapsulatedStream(fichcompdmiMereEnfantEncapsulated);
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedFichcompDmiContent.xml", retour, Encoding.Default);

                retour = client.IntegrateEncapsulatedStream(fichcomppieMereEnfantEncapsulated);
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedFichcompPieContent.xml", retour, Encoding.Default);

                retour = client.IntegrateEncapsulatedStream(fichcompdipMereEnfantEncapsulated);
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedFichcompDipContent.xml", retour, Encoding.Default);

                retour = client.IntegrateEncapsulatedStream(fichcomppoMereEnfantEncapsulated);
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedFichcompPoContent.xml", retour, Encoding.Default);

                // The validation request again comes first among the requests of this set, ahead
                // of state, folder state, deletion and reject handling.
                retour = client.IntegrateEncapsulatedStream(validrequestMereEnfantEncapsulated);
                File.WriteAllText(directoryCase1 + "encapsulatedvalidrequestContent.xml", retour, Encoding.Default);

                retour = client.IntegrateEncapsulatedStream(staterequestMereEnfantEncapsulated);
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedstaterequestContent.xml", retour, Encoding.Default);

                retour = client.IntegrateEncapsulatedStream(folderstaterequestMereEnfantEncapsulated);
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedfolderstaterequestContent.xml", retour, Encoding.Default);

                retour = client.IntegrateEncapsulatedStream(deletionrequestMereEnfantEncapsulated);
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulateddeletionrequestContent.xml", retour, Encoding.Default);

                retour = client.IntegrateEncapsulatedStream(managerejectMereEnfantEncapsulated);
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedmanagerejectContent.xml", retour, Encoding.Default);

                // Now the non encapsulated versions.
                retour = client.IntegrateStream(@"rss", rssContentME
                        .Replace(@"H15BBM00000000001001", @"H15BBM00000000001002")
                        .Replace(@"14000110015         ", @"14000110016         ")
                        .Replace(@"14001110015         ", @"14001110016         ")
                        .Replace(@"14002110015         ", @"14002110016         "));
                // Raw MereEnfant rss: before sending, the identifier H15BBM...1001 became ...1002,
                // and three Replace calls changed 110015 to 110016 in the header runs 14000...,
                // 14001... and 14002.... Each of those runs appears on exactly one of the three
                // lines, so every line is altered once. Each run includes ten trailing spaces,
                // which keeps the match tied to that header field.
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedRssContent.dat", retour, Encoding.Default);

                // The vidhosp record contains the identifier twice, once followed by V and once
                // followed by 1. Replace changes both, so the two fields stay equal after the
                // change.
                retour = client.IntegrateStream(
                    @"VIDHOSP",
                    vidhospContentME
                        .Replace(@"H15BBM00000000001001", @"H15BBM00000000001002"));
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedVidhospContent.dat", retour, Encoding.Default);

                // All three medication lines share the identifier, so all three are sent with
                // ...1002.
                retour = client.IntegrateStream(
                    @"FICHCOMPMED",
                    fichcompmedContentME
                        .Replace(@"H15BBM00000000001001", @"H15BBM00000000001002"));
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedFichcompMedContent.dat", retour, Encoding.Default);

                retour = client.IntegrateStream(
                    @"FICHCOMPDMI",
                    fichcompdmiContentME
                        .Replace(@"H15BBM00000000001001", @"H15BBM00000000001002"));
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedFichcompDmiContent.dat", retour, Encoding.Default);

                retour = client.IntegrateStream(
                    @"FICHCOMPPIE",
                    fichcomppieContentME
                        .Replace(@"H15BBM00000000001001", @"H15BBM00000000001002"));
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedFichcompPieContent.dat", retour, Encoding.Default);

                retour = client.IntegrateStream(
                    @"FICHCOMPDIP",
                    fichcompdipContentME
                        .Replace(@"H15BBM00000000001001", @"H15BBM00000000001002"));
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedFichcompDipContent.dat", retour, Encoding.Default);

                retour = client.IntegrateStream(
                    @"fichcomppo",
                    fichcomppoContentME
                        .Replace(@"H15BBM00000000001001", @"H15BBM00000000001002"));
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedFichcompPoContent.dat", retour, Encoding.Default);

                retour = client.IntegrateStream(
                    @"validrequest",
                    validrequestContentME
                        .Replace(@"H15BBM00000000001001", @"H15BBM00000000001002"));
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedvalidrequestContent.dat", retour, Encoding.Default);

                retour = client.IntegrateStream(
                    @"staterequest",
                    staterequestContentME
                        .Replace(@"H15BBM00000000001001", @"H15BBM00000000001002"));
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedstaterequestContent.dat", retour, Encoding.Default);

                // As in the first set, the folderstaterequest content has no identifier to
                // replace, so the raw call repeats the wrapped payload.
                retour = client.IntegrateStream(
                    @"folderstaterequest",
                    folderstaterequestContentME
                        .Replace(@"H15BBM00000000001001", @"H15BBM00000000001002"));
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedfolderstaterequestContent.dat", retour, Encoding.Default);

                // Only the identifier field of the deletion line changes; the remaining digits
                // after it are sent unchanged.
                retour = client.IntegrateStream(
                    @"deletionrequest",
                    deletionrequestContentME
                        .Replace(@"H15BBM00000000001001", @"H15BBM00000000001002"));
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulateddeletionrequestContent.dat", retour, Encoding.Default);

                retour = client.IntegrateStream(
                    @"managereject",
                    managerejectContentME
                        .Replace(@"H15BBM00000000001001", @"H15BBM00000000001002"));
                File.WriteAllText(directoryCase1 + "CasMereEnfant_encapsulatedmanagerejectContent.dat", retour, Encoding.Default);

                // Graceful close, reached only when every call and write above succeeded. Any
                // exception jumps to a catch that aborts instead.
                client.Close();
            }
            catch (TimeoutException e1)
            {
                // Each catch shows the full exception text, then aborts the client. Abort tears
                // the channel down at once, whereas Close on a faulted or timed-out channel would
                // itself throw. The catch order matters: TimeoutException and
                // CommunicationException must come before the general Exception, or C# rejects the
                // later, more specific catches.
                MessageBox.Show("L'appel au web service est arrivé en timeout : " + e1.ToString());
                client.Abort();
            }
            catch (CommunicationException e2)
            {
                // Covers transport and fault errors from the service, including a FaultException,
                // which derives from CommunicationException.
                MessageBox.Show("Il y a eu un problème de communication : " + e2.ToString());
                client.Abort();
            }
            catch (Exception e3)
            {
                // Also receives failures that have nothing to do with the channel, such as an
                // IOException from WriteAllText, and still aborts the client.
                MessageBox.Show("Une erreur s'est produite : " + e3.ToString());
                client.Abort();
            }
            // Only drops the local reference; the client was already closed or aborted above.
            client = null;
            // Runs after success and after any caught failure alike. With the .NET Framework
            // default of UseShellExecute set to true, passing a folder path opens it in the shell,
            // so the user sees whichever result files were written.
            Process.Start(directoryCase1);
        }
    }
}
