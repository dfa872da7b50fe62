/*
 * Builds the lookup table of Italian and English user-facing text by adding entries to the
 * inherited _MultiLanguageStrings collection. Each key has the form LANGUAGE~Section~Id, for
 * example "EN~frmSender~CheckFields004", so one id can hold different text per section and per
 * language. Each section adds its IT block and then its EN block, and both blocks use the same
 * ids, so switching language changes only the prefix. Many values are composite format strings, so
 * callers must pass as many arguments as the highest {n} slot needs.
 */
using System;
using System.Collections.Generic;

namespace SMSSenderCustomApplication
{
    /// <summary>
    /// Adds only the string table; the constructors just pass through to the base class, and the
    /// language parameter reaches the base unchanged.
    /// </summary>
    public class MultiLanguage : SMSSenderApplication.Core.MultiLanguage
    {
        /// <summary>
        /// Leaves the choice of starting language to the base class's parameterless constructor.
        /// </summary>
        public MultiLanguage() : base() { }

        /// <summary>
        /// Program.Main uses this overload with ProjectClassParameters.DefaultLanguage.
        /// </summary>
        public MultiLanguage(SMSSenderApplication.Core.Languages language) : base(language) { }

        /// <summary>
        /// Only IT and EN entries are added here, so a key for any other Languages value finds
        /// nothing in this table. Within this method every LANGUAGE~Section~Id combination is added
        /// once. Sections that share ids, such as frmMainTrayBar and frmMainStandard, still get
        /// distinct keys because the section name is part of the key.
        /// </summary>
        public override void LoadStrings()
        {
            // Holds the "LANGUAGE~Section~" prefix for the block being added. It is reassigned
            // before every block, and each Add in that block appends its id to it.
            string baseKey = null;
            
            #region Configuration

            // Languages.IT.ToString() gives the enum member name, so this prefix is
            // "IT~Configuration~", and the next line's key is "IT~Configuration~MessageBox000".
            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.IT.ToString(), "Configuration");
            // Slot {0} takes the file name and {1} the error text. Environment.NewLine puts the
            // error text on its own line. For example, string.Format on the EN text with
            // "Configuration.cfg" and "Access denied" gives "Unable to save configuration file
            // 'Configuration.cfg'. " followed by a line break and "(Access denied)".
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox000"), "Impossibile salvare il file di configurazione '{0}'. " + Environment.NewLine + "({1})");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox001"), "Impossibile caricare il file di configurazione '{0}'. " + Environment.NewLine + "({1})");
            // Reassigning the prefix here is what moves the following ids under EN; without it the
            // English text would be added under the IT prefix again.
            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.EN.ToString(), "Configuration");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox000"), "Unable to save configuration file '{0}'. " + Environment.NewLine + "({1})");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox001"), "Unable to load configuration file '{0}'. " + Environment.NewLine + "({1})");

            #endregion

            #region ContactCollection

            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.IT.ToString(), "ContactCollection");
            // A single semicolon-separated line of eight column titles. It has no format slots.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "String000"), "Cognome;Nome;Sesso;Data nascita;Prefisso nazionale;Cellulare;EMail;Lista");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox000"), "Impossibile salvare il file dei contatti '{0}'. " + Environment.NewLine + "({1})");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox001"), "Impossibile caricare il file dei contatti '{0}'. " + Environment.NewLine + "({1})");
            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.EN.ToString(), "ContactCollection");
            // The English header keeps the same eight fields in the same order as the Italian one,
            // so splitting either on ';' gives the same column count and positions.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "String000"), "Surname;Name;Sex;Birth date;National prefix;Mobile phone number;EMail;List");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox000"), "Unable to save contact file '{0}'. " + Environment.NewLine + "({1})");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox001"), "Unable to load contact file '{0}'. " + Environment.NewLine + "({1})");
                        
            #endregion

            #region frmConfiguration

            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.IT.ToString(), "frmConfiguration");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption"), "ProgrammaSMS - Impostazioni");
            // The trailing {0} has to be filled by the caller. Calling string.Format on this text
            // with no argument throws FormatException. Whatever argument is passed is appended
            // directly after the sentence.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage000"), "Inserire il nome utente.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage001"), "Inserire la password.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage002"), "Inserire URL del gateway HTTP.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage003"), "Inserire la pagina per invio SMS.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage004"), "Inserire la pagina per controllo crediti.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage005"), "Inserire il limite per controllo crediti.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage006"), "Inserire l'intervallo di controllo dei crediti.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage007"), "Inserire il linguaggio da utilizzare.{0}");
            // Like ErrorMessage000 to 007, this has one trailing slot; the ids run 000 to 008 in
            // both languages.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage008"), "Il mittente non può contenere spazi.{0}");
            
            // The English block repeats ErrorMessage000 to 008 with the same single trailing slot,
            // so a caller building a message needs no per-language handling.
            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.EN.ToString(), "frmConfiguration");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption"), "ProgrammaSMS - Settings");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage000"), "Insert user name.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage001"), "Insert password.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage002"), "Insert HTTP gateway URL.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage003"), "Insert SMS send page.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage004"), "Insert credit check page.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage005"), "Insert cretit check limit.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage006"), "Insert credit check interval.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage007"), "Insert language to use.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "ErrorMessage008"), "Default sender cannot contains spaces.{0}");

            #endregion

            #region frmMainTrayBar

            // The tray-bar form gets its own section even though its texts match frmMainStandard's
            // CheckStatus entries; the section name keeps the keys apart.
            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.IT.ToString(), "frmMainTrayBar");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption"), "ProgrammaSMS");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox000"), "Desideri uscire dal programma?");
            // Two slots: {0} takes the user value and {1} whatever the caller appends after it.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus000"), "Utente: {0}{1}");
            // This status line has only the trailing slot and no value slot.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus001"), "Stato: CONNESSO NO CREDIT{0}");
            // The custom format "0" prints the value with no decimals. For example, string.Format
            // of the EN text with 12.6 and a line break gives "Credits: 13" followed by the break.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus002"), "Crediti: {0:0}{1}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus003"), "Stato: CONNESSO LOW CREDIT{0}");
            // Unlike 002 and 006, this uses a plain {0}, so the value prints with its default
            // formatting, for example 12.6 stays "12.6".
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus004"), "Crediti: {0}{1}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus005"), "Stato: CONNESSO{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus006"), "Crediti: {0:0}{1}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus007"), "Stato: NON CONNESSO{0}");
            // The '?' is literal text; the only slot is the trailing {0}.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus008"), "Crediti: ?{0}");

            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.EN.ToString(), "frmMainTrayBar");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption"), "ProgrammaSMS");
            // The English tray-bar block uses the same CheckStatus000 to 008 ids and the same slot
            // layout as the Italian one.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox000"), "Do you want to exit from application?");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus000"), "User: {0}{1}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus001"), "Status: CONNECTED NO CREDIT{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus002"), "Credits: {0:0}{1}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus003"), "Status: CONNECTED LOW CREDIT{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus004"), "Credits: {0}{1}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus005"), "Status: CONNECTED{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus006"), "Credits: {0:0}{1}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus007"), "Status: NOT CONNECTED{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus008"), "Credits: ?{0}");

            #endregion

            #region frmMainStandard

            // This block carries the same FormCaption, MessageBox000 and CheckStatus000 to 008
            // entries as frmMainTrayBar, plus the two StatusStrip entries.
            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.IT.ToString(), "frmMainStandard");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption"), "ProgrammaSMS");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox000"), "Desideri uscire dal programma?");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus000"), "Utente: {0}{1}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus001"), "Stato: CONNESSO NO CREDIT{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus002"), "Crediti: {0:0}{1}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus003"), "Stato: CONNESSO LOW CREDIT{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus004"), "Crediti: {0}{1}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus005"), "Stato: CONNESSO{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus006"), "Crediti: {0:0}{1}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus007"), "Stato: NON CONNESSO{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus008"), "Crediti: ?{0}");
            // StatusStrip entries have a single {0} for the value and no trailing slot, unlike the
            // CheckStatus texts.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "StatusStrip000"), "Utente: {0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "StatusStrip001"), "Crediti: {0}");
            
            // The English standard-form block mirrors the Italian one id for id, including both
            // StatusStrip entries.
            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.EN.ToString(), "frmMainStandard");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption"), "ProgrammaSMS");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox000"), "Do you want to exit from application?");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus000"), "User: {0}{1}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus001"), "Status: CONNECTED NO CREDIT{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus002"), "Credits: {0:0}{1}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus003"), "Status: CONNECTED LOW CREDIT{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus004"), "Credits: {0}{1}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus005"), "Status: CONNECTED{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus006"), "Credits: {0:0}{1}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus007"), "Status: NOT CONNECTED{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckStatus008"), "Credits: ?{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "StatusStrip000"), "User: {0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "StatusStrip001"), "Credits: {0}");

            #endregion

            #region frmSender

            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.IT.ToString(), "frmSender");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption"), "ProgrammaSMS - Invio SMS");
            // Same two-slot layout as the Configuration messages: {0} is the file name and {1} the
            // error text, placed on a new line.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox000"), "Impossibile aprire il file '{0}'. " + Environment.NewLine + "({1})");
            // This text has no braces, so it can be shown as is or passed through string.Format
            // with no arguments.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox001"), "Il file è un block notes e deve contenere solo numeri di telefono uno sotto l’altro senza il prefisso della nazione (esempio +39 per l'Italia). Esempio di numero: 3331234567");

            // The CheckFields ids run 000 to 008 in both languages of this section, and each has
            // one trailing slot.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields000"), "Inserire il prefisso nazionale.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields001"), "Inserire il prefisso.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields002"), "Inserire il numero di telefono.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields003"), "Inserire il nome del file contenente i numeri di telefono.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields004"), "Inserire il mittente.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields005"), "Inserire il testo del messaggio.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields006"), "Inserire una data corretta per l'invio differito.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields007"), "Inserire un orario corretto oer l'invio differito.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields008"), "Selezionare almeno un contatto.{0}");

            // The English sender block holds the same MessageBox and CheckFields ids as the
            // Italian block above.
            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.EN.ToString(), "frmSender");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption"), "ProgrammaSMS - Send SMS");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox000"), "Unable to open file '{0}'. " + Environment.NewLine + "({1})");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox001"), "The file is a notepad and must contain only phone numbers one below the other without national prefix. Phone number example: 3331234567");

            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields000"), "Insert national prefix.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields001"), "Insert prefix.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields002"), "Insert phone number.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields003"), "Insert phone numbers file name.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields004"), "Insert sender.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields005"), "Insert SMS text.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields006"), "Insert a correct date for deferred sending.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields007"), "Insert a correct time for deferred sending.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields008"), "Select al least one contact.{0}");

            #endregion

            #region frmManageContacts

            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.IT.ToString(), "frmManageContacts");
            // This section has FormCaption001 and FormCaption002 but no plain FormCaption key, so
            // a lookup of "FormCaption" here finds nothing in this table.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption001"), "ProgrammaSMS - Gestione contatti");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption002"), "ProgrammaSMS - Selezione contatti");
            // The frmManageContacts messages have no format slots.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox000"), "Eliminare il contatto?");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox001"), "Impossibile importare i contatti dal file selezionato.");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox002"), "Impossibile esportare i contatti nel file selezionato.");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox003"), "Eliminare tutti i contatti memorizzati?");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox004"), "Impossibile inserire il contatto.");

            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.EN.ToString(), "frmManageContacts");
            // The English contacts block repeats both caption ids and MessageBox000 to 004.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption001"), "ProgrammaSMS - Contacts manager");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption002"), "ProgrammaSMS - Contacts selection");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox000"), "Do you want to delete the contact?");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox001"), "Unable to import contacts from selected file.");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox002"), "Unable to export contacts into selected file.");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox003"), "Do you want to delete all stored contacts?");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "MessageBox004"), "Unable to insert contact.");

            #endregion

            #region frmManageContact

            // "frmManageContact" is a separate section from "frmManageContacts"; the keys differ
            // by the final 's'.
            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.IT.ToString(), "frmManageContact");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption"), "ProgrammaSMS - Gestione contatto");
            // Its CheckFields ids restart at 000 and mean different things than frmSender's, for
            // example 003 here is the e-mail format message.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields000"), "Inserire il prefisso nazionale.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields001"), "Inserire il prefisso.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields002"), "Inserire il numero di telefono.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields003"), "Formato e-mail non corretto.{0}");

            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.EN.ToString(), "frmManageContact");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption"), "ProgrammaSMS - Contact manage");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields000"), "Insert national prefix.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields001"), "Insert prefix.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields002"), "Insert phone number.{0}");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields003"), "Incorrect e-mail format.{0}");

            #endregion

            #region frmReport 

            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.IT.ToString(), "frmReport");
            // This caption has a {0} slot, so the caller must pass an argument when formatting it.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption"), "ProgrammaSMS - Rapporto invio.{0}");
            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.EN.ToString(), "frmReport");
            // The English report caption keeps the same single {0} slot as the Italian one.
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption"), "ProgrammaSMS - LOG.{0}");

            #endregion

            #region OpenSaveFile

            // The key section is "frmOpenSaveFile", not the region label "OpenSaveFile", so
            // lookups must use the "frmOpenSaveFile" text.
            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.IT.ToString(), "frmOpenSaveFile");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption"), "ProgrammaSMS - Seleziona file");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields000"), "Selezionare un file.{0}");

            // The English file-selection block holds the same FormCaption and CheckFields000 ids
            // as the Italian block.
            baseKey = string.Format("{0}~{1}~", SMSSenderApplication.Core.Languages.EN.ToString(), "frmOpenSaveFile");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "FormCaption"), "ProgrammaSMS - Select file");
            _MultiLanguageStrings.Add(string.Format("{0}{1}", baseKey, "CheckFields000"), "Select a file.{0}");

            #endregion
        }
    }
}
