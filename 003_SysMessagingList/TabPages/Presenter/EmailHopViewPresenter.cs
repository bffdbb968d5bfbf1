/*
 * Turns the raw header text of an email into a list of relay hops for display. GetIP splits the
 * header into logical lines and reads the "by" or "from" clause of each Received or X-Received
 * line. From each clause it records an IPv4 address or host name plus a timestamp as an "ip__time"
 * string, and it also returns the first destination domain it finds. GetData then pairs
 * neighbouring entries of that list, walking from the last entry to the first, into
 * EmailHopDetails rows. GetOriginatingEntry can afterwards prepend a hop built from an
 * X-Originating-IP header, using the first row already in the list. The parsing methods catch and
 * log their own exceptions through MainUserControl.LogError, so a malformed header yields partial
 * or empty results instead of an exception.
 */
using System;

using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    /// <summary>
    /// The only instance state is EmailTags, filled by the constructor; the line-joining loops in
    /// GetIP and GetIP_old depend on it through ContainsEmailTag.
    /// </summary>
    internal class EmailHopViewPresenter : ViewPresenter
    {
        #region Constants
        private const string CLASS_NAME = "EmailHopViewPresenter";
        /// <summary>
        /// Lower-case prefixes that GetIP tests with StartsWith after lowercasing each line; the
        /// two "=" forms below cover headers that carry "=" in place of ": ".
        /// </summary>
        internal const string RECEIVED = "received:";
        internal const string X_RECEIVED = "x-received:";
        internal const string RECEIVED2 = "received=";
        internal const string x_RECEIVED2 = "x-received=";
        internal const string BY = "by";
        internal const string FROM = "from";
        /// <summary>
        /// Prefix-plus-clause forms. GetIP_old uses them in substring tests, GetIpAlternateName
        /// strips them, and three of them also serve as stop tags in EmailTags.
        /// </summary>
        internal const string RECIVED_BY = "received: by";
        internal const string RECIVED_BY2 = "received=by";
        internal const string X_RECIVED_BY = "x-received: by";
        internal const string X_RECIVED_BY2 = "x-received=by";
        internal const string RECIVED_FROM = "received: from";
        internal const string RECIVED_FROM2 = "received=from";
        internal const string X_RECIVED_FROM2 = "x-received=from";
        internal const string X_RECIVED_FROM = "x-received: from";
        /// <summary>
        /// Kept in mixed case; GetOriginatingEntry searches the raw header for it, so the match is
        /// case-sensitive.
        /// </summary>
        internal const string X_ORIGINATING_IP = "X-Originating-IP:";
        /// <summary>
        /// Marks the end of the host part in GetIpAlternateName and GetDestinationAlternateName; it
        /// is found as a plain substring anywhere in the line.
        /// </summary>
        internal const string WITH_TAG = "with";
        /// <summary>
        /// One displayed hop. A field stays null when the parsed part was empty; GetData stores
        /// upper-cased values, and GetOriginatingEntry stores values as found.
        /// </summary>
        internal class EmailHopDetails
        {
            public EmailHopDetails()
            {
                SourceIP = null;
                DestinationIP = null;
                Time = null;
            }

            internal string SourceIP;
            internal string DestinationIP;
            internal string Time;
        }

        /// <summary>
        /// Header names that end a folded Received entry: ContainsEmailTag reports a following line
        /// as a new header when one of these occurs inside it.
        /// </summary>
        private string[] EmailTags;    

        #endregion

        /// <summary>
        /// Builds hop rows from GetIP's "ip__time" strings. With N entries, index runs from N-1
        /// down to 1; entry index is the source, entry index-1 is the destination, and the time
        /// comes from the destination entry. For example, [A__t1, B__t2, C__t3] gives C→B at t2 and
        /// then B→A at t1, so N entries yield N-1 hops. A single entry yields one hop whose
        /// destination is DestinationDomainName. An empty list gives an empty result. A null list
        /// throws before the output list is created, so emailHopDetails stays null.
        /// </summary>
        internal void GetData(ArrayList p_IPList, string DestinationDomainName, out ArrayList emailHopDetails)
        {
            int iTotalCount = 0;
            string strSPFResult = string.Empty;
            string strSPFEmailId = string.Empty;
            string strSPFDestinationDomain = string.Empty;
            string strSourceIP = string.Empty;
            string strDestinationIP = string.Empty;
            string strText = string.Empty;
            string strTime = string.Empty;
            DateTime pvtDestinationTime = DateTime.MinValue;
            DateTime pvtSourceTime = DateTime.MinValue;
            string[] arrCurrentIP = null;
            EmailHopDetails objEmailHopDetail = null;
            emailHopDetails = null;

            try
            {
                iTotalCount = p_IPList.Count;
                emailHopDetails = new ArrayList();
                if (iTotalCount != 0)
                {


                    if (iTotalCount != 1)
                    {
                        emailHopDetails = new ArrayList();

                        for (int index = iTotalCount - 1; index > 0; index--)
                        {
                            #region Current iteration
                            try
                            {
                                strText = p_IPList[index].ToString();
                                // Splitting on "__" with RemoveEmptyEntries turns "A__" into just
                                // ["A"], so a missing time leaves Time null. An entry that is
                                // empty or only "__" gives an empty array; the [0] read then
                                // throws, and only this hop is lost.
                                arrCurrentIP = strText.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries);
                                strSourceIP = arrCurrentIP[0];
                                strText = string.Empty;
                                arrCurrentIP = null;
                                strTime = string.Empty;

                                strText = p_IPList[index - 1].ToString();
                                arrCurrentIP = strText.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries);
                                strDestinationIP = arrCurrentIP[0];
                                if (arrCurrentIP.Length > 1)
                                {
                                    strTime = arrCurrentIP[1];
                                }
                                if (string.IsNullOrEmpty(strDestinationIP))
                                {
                                    strDestinationIP = DestinationDomainName;
                                }

                                objEmailHopDetail = new EmailHopDetails();
                                // Empty parts leave the field null; filled ones are upper-cased,
                                // so host names and times appear in capitals.
                                if (!string.IsNullOrEmpty(strSourceIP)) objEmailHopDetail.SourceIP = strSourceIP.ToUpper();
                                if (!string.IsNullOrEmpty(strDestinationIP)) objEmailHopDetail.DestinationIP = strDestinationIP.ToUpper();
                                if (!string.IsNullOrEmpty(strTime)) objEmailHopDetail.Time = strTime.ToUpper();

                                emailHopDetails.Add(objEmailHopDetail);
                            }
                            catch (Exception ex)
                            {
                                // Catching per iteration keeps the remaining hops when one entry
                                // is malformed.
                                MainUserControl.LogError(CLASS_NAME, "GetData", ex);
                            }
                            #endregion Current iteration
                        }

                    }
                    else
                    {
                        #region TotalCount == 1
                        strText = p_IPList[0].ToString();
                        arrCurrentIP = strText.Split(new string[] { "__" }, StringSplitOptions.RemoveEmptyEntries);
                        strSourceIP = arrCurrentIP[0];
                        if (arrCurrentIP.Length > 1)
                        {
                            strTime = arrCurrentIP[1];
                        }
                        
                        // strDestinationIP is still empty on this path, so the single hop's
                        // destination is always DestinationDomainName, which may itself be null.
                        if (string.IsNullOrEmpty(strDestinationIP))
                        {
                            strDestinationIP = DestinationDomainName;
                        }

                        objEmailHopDetail = new EmailHopDetails();
                        if (!string.IsNullOrEmpty(strSourceIP)) objEmailHopDetail.SourceIP = strSourceIP.ToUpper();
                        if (!string.IsNullOrEmpty(strDestinationIP)) objEmailHopDetail.DestinationIP = strDestinationIP.ToUpper();
                        if (!string.IsNullOrEmpty(strTime)) objEmailHopDetail.Time = strTime.ToUpper();

                        emailHopDetails.Add(objEmailHopDetail);
                        #endregion
                    }
                }

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "GetData", ex);
            }
            #region Nulling
            // Clearing locals and by-value parameters does not touch the caller's list or the
            // filled output list.
            p_IPList = null;
            DestinationDomainName = null;
            strSPFResult = null;
            strSPFEmailId = null;
            strSPFDestinationDomain = null;
            strSourceIP = null;
            strDestinationIP = null;
            strText = null;
            strTime = null;
            arrCurrentIP = null;
            #endregion
        }

        /// <summary>
        /// Prepends a hop for the X-Originating-IP header. The header text from that name onward is
        /// split into lines, and the first IPv4 address on the first line becomes the source. The
        /// destination is copied from the source of the current first hop, so this must run after
        /// GetData has filled pemailHopDetails. An empty or null list makes the index-0 read throw;
        /// the error is logged and nothing is inserted. With no address on that line, the list is
        /// left as it was.
        /// </summary>
        internal void GetOriginatingEntry(string pMsgHeader, ref ArrayList pemailHopDetails)
        {
            EmailHopDetails pOriginateEntry = null;
            try
            {
                if (pMsgHeader.Contains(EmailHopViewPresenter.X_ORIGINATING_IP))
                {
                    string header = pMsgHeader.Substring(pMsgHeader.IndexOf(EmailHopViewPresenter.X_ORIGINATING_IP));
                    string[] Lines = getLines(header);
                    MatchCollection matches = GetIPAddress(Lines[0]);
                    if (matches != null && matches.Count > 0)
                    {
                        pOriginateEntry = new EmailHopDetails();
                        pOriginateEntry.SourceIP = matches[0].Value.ToString();
                        pOriginateEntry.DestinationIP = ((EmailHopDetails)pemailHopDetails[0]).SourceIP;
                        pemailHopDetails.Insert(0, pOriginateEntry);
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, " == GetOriginatingEntry ", ex);
            }
        }

        /// <summary>
        /// Finds dotted-quad IPv4 candidates: four runs of one to three digits joined by dots,
        /// bounded by word breaks. Octet values are not range-checked. Null is returned only when
        /// Matches throws, for example on null input.
        /// </summary>
        private MatchCollection GetIPAddress(string p_EmailHeader)
        {
            MatchCollection l_IPAddress = null;
            try
            {
                Regex objRegex = new Regex(@"\b\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}\b");
                l_IPAddress = objRegex.Matches(p_EmailHeader);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "GetIPAddress", ex);
            }

            return l_IPAddress;
        }

        /// <summary>
        /// Variant of GetIP producing the same "ip__time" list. It accepts a Received clause
        /// anywhere in a line through substring tests on the prefix-plus-clause constants, instead
        /// of only at the start. It builds DestinationDomainName by deleting "by" from the first
        /// domain match.
        /// </summary>
        internal ArrayList GetIP_old(string p_EMLHeader, out string DestinationDomainName)
        {
            ArrayList lp_IPDetails = new ArrayList();
            DestinationDomainName = null;
            string pSourceIp = null;
            string pDestinationIp = null;

            try
            {
                #region Defs
                string[] arrLines;
                string pLowerLine;
                MatchCollection ipMatches;
                string strSourceIp;
                string strSourceIpTime;
                string strDestinationIp;
                string strDestinationIpTime;
                #endregion

                try
                {
                    arrLines = getLines(p_EMLHeader.Trim());

                    for (int pIndex = 0; pIndex < arrLines.Length; pIndex++)
                    {
                        try
                        {
                            #region All Lines
                            // Lowercasing once lets every later test use the lower-case constants.
                            pLowerLine = arrLines[pIndex].ToLower().Trim();

                            if (pLowerLine.Contains(RECIVED_BY.ToLower()) || pLowerLine.Contains(X_RECIVED_BY.ToLower()) || pLowerLine.Contains(X_RECIVED_BY2.ToLower()) || pLowerLine.Contains(RECIVED_BY2.ToLower()))
                            {
                                ipMatches = GetIPAddress(pLowerLine);

                                strSourceIp = string.Empty;
                                strSourceIpTime = string.Empty;

                                if (ipMatches.Count > 0)
                                {
                                    strSourceIp = ipMatches[0].Value.ToString();
                                    if ((pLowerLine.Contains(RECIVED_BY.ToLower()) && !pLowerLine.Contains(X_RECIVED_BY.ToLower())) || (pLowerLine.Contains(RECIVED_BY2.ToLower()) && !pLowerLine.Contains(X_RECIVED_BY2.ToLower())))
                                    {
                                        pSourceIp = strSourceIp;
                                    }
                                }

                                if (string.IsNullOrEmpty(strSourceIp))
                                {
                                    strSourceIp = GetIpAlternateName(pLowerLine);
                                    if (string.IsNullOrEmpty(strSourceIp)) continue;
                                }

                                for (int pObIndex = 0; pObIndex < arrLines.Length; pObIndex++)
                                {
                                    if (pObIndex > 0)
                                    {
                                        if (ContainsEmailTag(arrLines[pIndex + pObIndex].ToLower().Trim()))
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            pLowerLine = pLowerLine + " " + arrLines[pIndex + pObIndex].ToLower().Trim();
                                        }
                                    }
                                    ipMatches = GetTime(pLowerLine);
                                    if (ipMatches.Count > 0)
                                    {
                                        strSourceIpTime = ipMatches[0].Value;
                                        break;
                                    }
                                    else
                                    {
                                        strSourceIpTime = GetTheDateTime(pLowerLine);
                                    }
                                }
                                if (!lp_IPDetails.Contains(strSourceIp + "__" + strSourceIpTime)) lp_IPDetails.Add(strSourceIp + "__" + strSourceIpTime);
                            }

                            // Runs on the possibly extended pLowerLine, so a "by" line whose
                            // continuation lines mention a from-clause can add a second entry.
                            if (pLowerLine.Contains(RECIVED_FROM.ToLower()) || pLowerLine.Contains(X_RECIVED_FROM.ToLower()) || pLowerLine.Contains(X_RECIVED_FROM2.ToLower()) || pLowerLine.Contains(RECIVED_FROM2.ToLower()))
                            {
                                ipMatches = GetIPAddress(pLowerLine);

                                strDestinationIp = string.Empty;
                                strDestinationIpTime = string.Empty;

                                if (ipMatches.Count > 0)
                                {
                                    strDestinationIp = ipMatches[0].Value.ToString();
                                }
                                if (string.IsNullOrEmpty(strDestinationIp))
                                {
                                    strDestinationIp = GetIpAlternateName(pLowerLine);
                                    if (string.IsNullOrEmpty(strDestinationIp)) continue;
                                }

                                for (int pObIndex = 0; pObIndex < arrLines.Length; pObIndex++)
                                {
                                    #region All Indexses
                                    if (pObIndex > 0)
                                    {
                                        if (ContainsEmailTag(arrLines[pIndex + pObIndex].ToLower().Trim()))
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            pLowerLine = pLowerLine + " " + arrLines[pIndex + pObIndex].ToLower().Trim();
                                        }
                                    }
                                    if (pLowerLine.Contains(RECIVED_FROM.ToLower()) || pLowerLine.Contains(RECIVED_FROM2.ToLower()))
                                    {
                                        pDestinationIp = strDestinationIp;
                                        ipMatches = GetDestinaionDomain(pLowerLine);
                                        if (ipMatches.Count > 0)
                                        {
                                            if (string.IsNullOrEmpty(DestinationDomainName)) DestinationDomainName = ipMatches[0].Value.Replace(BY, "");
                                        }
                                    }
                                    ipMatches = GetTime(pLowerLine);
                                    if (ipMatches.Count > 0)
                                    {
                                        strDestinationIpTime = ipMatches[0].Value;
                                        break;
                                    }
                                    else
                                    {
                                        strDestinationIpTime = GetTheDateTime(pLowerLine);
                                    }
                                    #endregion All Indexes
                                }
                                if (!lp_IPDetails.Contains(strDestinationIp + "__" + strDestinationIpTime)) lp_IPDetails.Add(strDestinationIp + "__" + strDestinationIpTime);
                            }

                            #endregion All Lines
                        }
                        catch (Exception ex)
                        {
                            MainUserControl.LogError(CLASS_NAME, "GetIP", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MainUserControl.LogError(CLASS_NAME, "GetIP", ex);
                }
            }
            finally
            {
                pSourceIp = null;
                pDestinationIp = null;
                p_EMLHeader = null;
            }
            return lp_IPDetails;
        }

        /// <summary>
        /// Scans the header for Received-type lines and returns their entries in header order, top
        /// line first. A "by" clause yields a source entry and a "from" clause yields a destination
        /// entry, each written "ip__time". An identical string is added only once. A line whose
        /// clause gives neither an IPv4 address nor a host name adds nothing. DestinationDomainName
        /// is the first domain found in any "from" entry, or stays null.
        /// </summary>
        internal ArrayList GetIP(string p_EMLHeader, out string DestinationDomainName)
        {
            ArrayList lp_IPDetails = new ArrayList();
            DestinationDomainName = null;
            try
            {
                #region Defs
                string[] arrLines;
                string pLowerLine;
                MatchCollection ipMatches;
                string strSourceIp;
                string strSourceIpTime;
                string strDestinationIp;
                string strDestinationIpTime;
                #endregion

                // getLines rejoins tab-folded header lines. Lines folded with spaces stay separate
                // and are rejoined by the inner loops below.
                arrLines = getLines(p_EMLHeader.Trim());

                for (int pIndex = 0; pIndex < arrLines.Length; pIndex++)
                {
                    // The per-line try keeps one malformed line from ending the whole scan.
                    try
                    {
                        #region All Lines
                        pLowerLine = arrLines[pIndex].ToLower().Trim();

                        // Only lines beginning with one of the four Received prefixes are parsed;
                        // every other header line is passed over here.
                        if (pLowerLine.ToLower().StartsWith(RECEIVED) || pLowerLine.ToLower().StartsWith(X_RECEIVED) || pLowerLine.ToLower().StartsWith(RECEIVED2) || pLowerLine.ToLower().StartsWith(x_RECEIVED2))
                        {
                            // TrimStart with a char array removes any leading run of those
                            // characters, not the exact prefix. For "received: by mx" the first
                            // call and Trim leave "by mx". For "received=by mx" the first call
                            // leaves "=by mx", and the third call removes "=" because only
                            // RECEIVED2's set contains it. "b" and "f" are in none of the sets, so
                            // trimming stops at the clause keyword.
                            pLowerLine = pLowerLine.TrimStart(RECEIVED.ToCharArray()).Trim();
                            pLowerLine = pLowerLine.TrimStart(X_RECEIVED.ToCharArray()).Trim();
                            pLowerLine = pLowerLine.TrimStart(RECEIVED2.ToCharArray()).Trim();
                            pLowerLine = pLowerLine.TrimStart(x_RECEIVED2.ToCharArray()).Trim();

                            if (pLowerLine.StartsWith(BY))
                            {
                                ipMatches = GetIPAddress(pLowerLine);

                                strSourceIp = string.Empty;
                                strSourceIpTime = string.Empty;

                                // The first IPv4-looking text anywhere in the line is taken,
                                // wherever it appears in the clause.
                                if (ipMatches.Count > 0)
                                {
                                    strSourceIp = ipMatches[0].Value.ToString();
                                }

                                // With no IPv4, the host name before "with" is used; if that is
                                // missing too, the line is skipped.
                                if (string.IsNullOrEmpty(strSourceIp))
                                {
                                    strSourceIp = GetIpAlternateName(pLowerLine);
                                    if (string.IsNullOrEmpty(strSourceIp)) continue;
                                }

                                // At pObIndex 0 the line itself is searched. Each later step first
                                // checks the next line and stops if it contains an email tag;
                                // otherwise it appends that line. The loop ends on the first full
                                // date match or when lines run out. Until a date matches, the time
                                // holds the text after the first ";" of the joined text, so the
                                // last such value is kept.
                                for (int pObIndex = 0; pIndex + pObIndex < arrLines.Length; pObIndex++)
                                {
                                    if (pObIndex > 0)
                                    {
                                        if (ContainsEmailTag(arrLines[pIndex + pObIndex].ToLower().Trim()))
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            pLowerLine = pLowerLine + " " + arrLines[pIndex + pObIndex].ToLower().Trim();
                                        }
                                    }
                                    ipMatches = GetTime(pLowerLine);
                                    if (ipMatches.Count > 0)
                                    {
                                        strSourceIpTime = ipMatches[0].Value;
                                        break;
                                    }
                                    else
                                    {
                                        strSourceIpTime = GetTheDateTime(pLowerLine);
                                    }
                                }
                                if (!lp_IPDetails.Contains(strSourceIp + "__" + strSourceIpTime)) lp_IPDetails.Add(strSourceIp + "__" + strSourceIpTime);
                            }

                            // Checked on the possibly extended pLowerLine. Extension only appends,
                            // so a line that started with "by" never enters this block.
                            if (pLowerLine.StartsWith(FROM))
                            {
                                ipMatches = GetIPAddress(pLowerLine);

                                strDestinationIp = string.Empty;
                                strDestinationIpTime = string.Empty;

                                if (ipMatches.Count > 0)
                                {
                                    strDestinationIp = ipMatches[0].Value.ToString();
                                }
                                if (string.IsNullOrEmpty(strDestinationIp))
                                {
                                    strDestinationIp = GetIpAlternateName(pLowerLine);
                                    if (string.IsNullOrEmpty(strDestinationIp)) continue;
                                }

                                for (int pObIndex = 0; pIndex + pObIndex < arrLines.Length; pObIndex++)
                                {
                                    #region All Indexses
                                    if (pObIndex > 0)
                                    {
                                        if (ContainsEmailTag(arrLines[pIndex + pObIndex].ToLower().Trim()))
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            pLowerLine = pLowerLine + " " + arrLines[pIndex + pObIndex].ToLower().Trim();
                                        }
                                    }
                                    // Always true inside this block. DestinationDomainName is set
                                    // only once, from the first "by <letters>.<letters>" match
                                    // with "by" cut off, so "by example.com" gives "example.com".
                                    // If there is no match, GetDestinationAlternateName takes the
                                    // text between "by" and "with" or ";". A null result lets a
                                    // later iteration or line try again.
                                    if (pLowerLine.StartsWith(FROM))
                                    {
                                        ipMatches = GetDestinaionDomain(pLowerLine);
                                        if (ipMatches.Count > 0)
                                        {
                                            if (string.IsNullOrEmpty(DestinationDomainName)) DestinationDomainName = ipMatches[0].Value.Substring(BY.Length).Trim();
                                        }
                                        else
                                        {
                                            if (string.IsNullOrEmpty(DestinationDomainName))
                                            {
                                                DestinationDomainName = GetDestinationAlternateName(pLowerLine);                                                
                                            }
                                        }
                                    }
                                    ipMatches = GetTime(pLowerLine);
                                    if (ipMatches.Count > 0)
                                    {
                                        strDestinationIpTime = ipMatches[0].Value;
                                        break;
                                    }
                                    else
                                    {
                                        strDestinationIpTime = GetTheDateTime(pLowerLine);
                                    }
                                    #endregion All Indexes
                                }
                                // The time is part of the key, so the same address with a
                                // different time is added again.
                                if (!lp_IPDetails.Contains(strDestinationIp + "__" + strDestinationIpTime)) lp_IPDetails.Add(strDestinationIp + "__" + strDestinationIpTime);
                            }
                        }

                        #endregion All Lines
                    }
                    catch(Exception ex)
                    {
                        MainUserControl.LogError(CLASS_NAME, "GetIP", ex);
                    }
                }
            }
            catch(Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "GetIP", ex);
            }
            return lp_IPDetails;
        }

        /// <summary>
        /// Takes the text from the first "by" up to "with", or else up to ";". It then removes
        /// every "by" and "from" and trims. For example, "from a.host by mx.host with esmtp" gives
        /// "mx.host". Null or empty input returns null. With no "by", Substring(-1) throws, and the
        /// error is logged before null is returned.
        /// </summary>
        private string GetDestinationAlternateName(string pLine)
        {
            string strDestination = null;

            try
            {
                if (string.IsNullOrEmpty(pLine))
                    return null;

                strDestination = pLine.Substring(pLine.IndexOf(BY));
                if (strDestination.Contains(WITH_TAG))
                {
                    strDestination = strDestination.Substring(0, strDestination.IndexOf(WITH_TAG));
                }
                else
                {
                    if (strDestination.Contains(";"))
                    {
                        strDestination = strDestination.Substring(0, strDestination.IndexOf(";"));
                    }
                }

                if (strDestination.ToLower().Contains(BY.ToLower())) strDestination = strDestination.ToLower().Replace(BY.ToLower(), "");

                if (strDestination.ToLower().Contains(FROM.ToLower())) strDestination = strDestination.ToLower().Replace(FROM.ToLower(), "");

                strDestination = strDestination.Trim();

                return strDestination;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, " GetDestinationAlternateName ", ex);
            }

            return strDestination;
        }

        /// <summary>
        /// Returns the trimmed text after the first ";", which is where a Received line puts its
        /// date. It returns null when there is no ";" or the input is null, and an empty string
        /// when ";" is the last character.
        /// </summary>
        private string GetTheDateTime(string f_Line)
        {
            string strTime = null;
            int iIndex = -1;
            try
            {
                if (f_Line == null)
                    return null;
                if (f_Line.Contains(";"))
                {
                    iIndex = f_Line.IndexOf(";");
                    strTime = f_Line.Substring(iIndex + 1);
                    strTime = strTime.Trim();
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "GetTheDateTime", ex);
            }
            return strTime;
        }

        /// <summary>
        /// Host name for a clause without an IPv4 address: the text before "with", minus the
        /// character just before it, usually a space. The first prefix that matches is removed, the
        /// leading "by" or "from" is dropped, and the result is trimmed; "by mx.host with esmtp"
        /// gives "mx.host". Without "with" the result is null, and callers then skip the line. A
        /// "with" at index 0 makes the length -1; the throw is logged and null is returned.
        /// </summary>
        private string GetIpAlternateName(string f_Line)
        {
            int iIndex = -1;
            string strIPLine = null;

            try
            {
                if (String.IsNullOrEmpty(f_Line))
                    return null;

                iIndex = f_Line.IndexOf(WITH_TAG);
                if (iIndex != -1)
                {
                    strIPLine = f_Line.Substring(0, iIndex - 1);
                    if (strIPLine.ToLower().Contains(RECIVED_BY.ToLower()))
                        strIPLine = strIPLine.ToLower().Replace(RECIVED_BY.ToLower(), "");
                    else if (strIPLine.ToLower().Contains(RECIVED_FROM.ToLower()))
                        strIPLine = strIPLine.ToLower().Replace(RECIVED_FROM.ToLower(), "");
                    else if (strIPLine.ToLower().Contains(X_RECIVED_BY.ToLower()))
                        strIPLine = strIPLine.ToLower().Replace(X_RECIVED_BY.ToLower(), "");
                    else if (strIPLine.ToLower().Contains(X_RECIVED_FROM.ToLower()))
                        strIPLine = strIPLine.ToLower().Replace(X_RECIVED_FROM.ToLower(), "");
                    else if (strIPLine.ToLower().Contains(X_RECIVED_FROM2.ToLower()))
                        strIPLine = strIPLine.ToLower().Replace(X_RECIVED_FROM2.ToLower(), "");
                    else if (strIPLine.ToLower().Contains(RECIVED_FROM2.ToLower()))
                        strIPLine = strIPLine.ToLower().Replace(RECIVED_FROM2.ToLower(), "");
                    else if (strIPLine.ToLower().Contains(RECIVED_BY2.ToLower()))
                        strIPLine = strIPLine.ToLower().Replace(RECIVED_BY2.ToLower(), "");
                    else if (strIPLine.ToLower().Contains(X_RECIVED_BY2.ToLower()))
                        strIPLine = strIPLine.ToLower().Replace(X_RECIVED_BY2.ToLower(), "");
                    else if (strIPLine.ToLower().StartsWith(BY))
                        strIPLine = strIPLine.Substring(BY.Length);
                    else if (strIPLine.ToLower().StartsWith(FROM))
                        strIPLine = strIPLine.Substring(FROM.Length);

                    strIPLine = strIPLine.Trim();

                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "GetIpAlternateName", ex);
            }
            return strIPLine;
        }

        /// <summary>
        /// Matches a full header date: a three-letter day name, a comma and space, a two-digit day,
        /// a three-letter month, a four-digit year, hh:mm:ss, then a space and + or - with four
        /// digits. A one-digit day or a missing day name does not match, and callers then fall back
        /// to GetTheDateTime.
        /// </summary>
        private MatchCollection GetTime(String data)
        {
            MatchCollection l_GetTime = null;
            try
            {
                Regex l_DateTimeRegx = new Regex(@"\b[A-Za-z]{3}\,\s\d{2}\s[a-z,A-Z]{3}\s\d{4}\s\d{2}\:\d{2}\:\d{2}\b [\-\+]{1}\d{4}\b");
                l_GetTime = l_DateTimeRegx.Matches(data);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "GetTime", ex);
            }
            return l_GetTime;
        }

        /// <summary>
        /// Matches "by", one whitespace, a run of letters, a dot and two to six letters. Digits or
        /// hyphens in the first label prevent a match. GetIP cuts the "by" off the first match.
        /// </summary>
        private MatchCollection GetDestinaionDomain(string data)
        {
            MatchCollection l_Destination = null;
            try
            {
                Regex l_DestinationRegx = new Regex(@"\b[bB]{1}[yY]{1}\s[A-Za-z]+\.[A-Za-z]{2,6}\b");
                l_Destination = l_DestinationRegx.Matches(data);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "GetDestinaionDomain", ex);
            }
            return l_Destination;
        }

        /// <summary>
        /// Splits header text into logical lines. A newline directly followed by a tab becomes a
        /// tab, so a tab-folded continuation stays on the line it continues. Any other newline ends
        /// a line, and empty pieces are dropped. A "\r" before "\n" stays at the end of its piece;
        /// GetIP trims each line before use.
        /// </summary>
        private string[] getLines(string data)
        {
            ArrayList lstTabs = new ArrayList();
            string[] strNewLine = null;
            try
            {
                strNewLine = new string[1];
                strNewLine[0] = "\n";

                string newData = "";

                for (int i = 0; i < data.Length; i++)
                {
                    try
                    {
                        char ch = data[i];
                        if (ch == '\n')
                        {
                            // On a final newline, data[i + 1] is past the end and throws. The
                            // empty catch then skips appending that newline, which the split would
                            // have dropped anyway.
                            if (data[i + 1] == '\t')
                            {
                                ch = '\t';
                            }
                        }
                        newData += ch;
                    }
                    catch (Exception) { }
                }
                string[] l_RetValData = newData.Split(strNewLine, StringSplitOptions.RemoveEmptyEntries);
                return l_RetValData;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "getLines", ex);
                // Null on failure; GetIP's outer catch then logs the null access and returns an
                // empty list.
                return null;
            }
        }

        /// <summary>
        /// Exact, case-insensitive comparison against EmailTags, unlike ContainsEmailTag's
        /// substring test; null or empty input gives false.
        /// </summary>
        private bool IsMailTag(string word)
        {
            bool pRetVal = false;
            try
            {
                if (string.IsNullOrEmpty(word))
                {
                    return false;
                }
                string l_Word = word.ToLower().Trim();
                for (int pIndex = 0; pIndex < EmailTags.Length; pIndex++)
                {
                    if (l_Word == EmailTags[pIndex].ToLower().Trim())
                    {
                        return true;
                    }
                }

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "IsMailTag", ex);
            }
            return pRetVal;
        }

        /// <summary>
        /// True when any tag occurs anywhere in the lowercased line. A line containing "to:",
        /// "date:" or another Received prefix therefore ends the joining of a folded entry. Null or
        /// empty input gives false.
        /// </summary>
        private bool ContainsEmailTag(string word)
        {
            bool pRetVal = false;
            try
            {
                if (string.IsNullOrEmpty(word))
                {
                    return false;
                }
                string l_Word = word.ToLower().Trim();
                for (int pIndex = 0; pIndex < EmailTags.Length; pIndex++)
                {
                    if (l_Word.Contains(EmailTags[pIndex].ToLower().Trim()))
                    {
                        return true;
                    }
                }

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ContainsEmailTag", ex);
            }
            return pRetVal;
        }

        /// <summary>
        /// The object passes through unchanged; the hop data comes from the parsing methods
        /// instead.
        /// </summary>
        internal override object InitViewDetails(object p_objectToView)
        {
            return p_objectToView;
        }

        /// <summary>
        /// Tags are compared after lowercasing, so their case here does not matter. The three
        /// Received forms in the list make the next Received header end a joined entry.
        /// </summary>
        public EmailHopViewPresenter()
        {
            EmailTags = new string[] { RECIVED_BY, X_RECIVED_BY, RECIVED_FROM, 
                                        "Received-SPF:", "Authentication-Results:", "delivered-to:", 
                                        "return-path:", "from:", "to:", "Subject:", "date:", "cc:", "bcc:", "message-id:", 
                                        "MIME-Version:", "Content-Type:", "Content-Length:", "X-Mailer:", "Thread-Index:", 
                                        "Content-Language:", "Content-Transfer-Encoding:", "Delivered-To:", "Sent:", 
                                        "Posted By:", "X-Apparently-To:", "X-YMailISG:", 
                                        X_ORIGINATING_IP, "Content-Transfer-Encoding:"
                                        , "DKIM-Signature:", "x-mimeole:" };
        }
    }
}
