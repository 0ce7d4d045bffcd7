/*
 * Renders a student's online exam page by writing HTML and inline script straight to the output.
 * It refuses the request unless licensing and online testing are on, the session holds a student,
 * the client date cookie matches the server date, and the student has an open tester row for the
 * requested test; admitting the student closes that row. It then walks the test's format groups
 * and parts in order, writing a pause screen, a title and the questions for each part. One running
 * question counter numbers every question and sizes the answer sheet. Last, the stored answer
 * string is replayed as script calls so that earlier answers show again.
 */
using System;
using System.Data;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jaldelor;
using Owasp.Esapi.Codecs;

/// <summary>
/// Page whose whole output comes from the overridden Render; it has no markup or controls of its
/// own.
/// </summary>
public class sites3_std_dotest1_aspx : System.Web.UI.Page
{
	/// <summary>
	/// Labels for items in category, multi-selection and matching questions, indexed from 0. A
	/// question's item count must not exceed 26, or the letter lookup goes past the array.
	/// </summary>
	private static readonly string[] OptionLetters =
	{
		"a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m",
		"n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z"
	};

	/// <summary>
	/// Works through one request in a fixed order: gate checks, admission update, header,
	/// part-by-part question rendering, answer sheet, then answer replay. Each refusal path writes
	/// a message and calls Response.End, which ends the request, so later steps only run once every
	/// earlier check has passed.
	/// </summary>
	protected override void Render(HtmlTextWriter writer)
	{
		writer.Write("<!DOCTYPE html><html><head>");
		writer.Write(JaldeloriTest.PageHeaders());
		Response.Write("<script type=\"text/javascript\" ");
		// The useMathJax setting must exist, because ToString is called on it directly. The value
		// "1" loads the MathJax script and any other value loads the ASCIIMathML script.
		if (ConfigurationManager.AppSettings["useMathJax"].ToString() == "1")
		{
			Response.Write(" src=\"/mathjax/MathJax.js?config=AM_HTMLorMML-full\"");
		}
		else
		{
			Response.Write(" src=\"js/ASCIIMathML.js\"");
		}
		Response.Write("></script>");
		writer.Write("\r\n</head><body onkeydown=\"return showKeyCode(event);\">\r\n");

		// Both licence flags must be exactly "1"; otherwise only the licence text is written
		// before the request ends.
		if (JaldeloriTest.cfg_hasLicence != "1" || JaldeloriTest.cfg_testOnline != "1")
		{
			Response.Write(JaldeloriTest.licence());
			Response.Write("</body></html>");
			Response.End();
		}
		// A missing or empty std_id sends the browser to the login page, and the redirect ends
		// this request.
		if (Session["std_id"] == null || Session["std_id"].ToString() == "")
		{
			Response.Redirect("sto.aspx");
		}

		// The clientDate cookie must be present and hold three slash-separated integers, otherwise
		// parsing throws. The parts are read as year, month, day, and 1 is added to the month, so
		// a middle value of 0 means month 1. Any difference from the server's date ends the
		// request.
		string[] clientDate = Regex.Split(Request.Cookies["clientDate"].Value, "/");
		if (DateTime.Today.CompareTo(new DateTime(int.Parse(clientDate[0]), int.Parse(clientDate[1]) + 1, int.Parse(clientDate[2]))) != 0)
		{
			Response.Write("Ngày trên máy khách khác ngày trên máy chủ.");
			Response.Write("</body></html>");
			Response.End();
		}

		int pbtId;
		// Only an integer pbt_id gets past this point. Its integer text, not the raw query value,
		// is what the queries below use.
		if (!int.TryParse(Request.QueryString.Get("pbt_id"), out pbtId))
		{
			Response.Write("Yêu cầu không hợp lệ.");
			Response.Write(" <a href=\"StudentPortal.aspx\">Bấm vào đây để quay lại</a>.");
			Response.Write("</body></html>");
			Response.End();
		}

		string stdId = Session["std_id"].ToString();
		string pbtIdText = pbtId.ToString();
		string tqId = "";
		string pbTqId = "";
		string answers = "";
		int timeLeft = 0;
		string testPartId = "";
		string testPartTimeLeft = "0";

		DBCommon db = new DBCommon();
		// The test is found only while it is unlocked or marked free. The table is disposed on
		// both paths, and the connection is closed before ending when no row is found.
		DataTable table = db.OpenRS("select * from PaperBasedTest where pbt_id = " + pbtIdText + " and (pbt_locked = 0 or pbt_free = 1)");
		if (table.Rows.Count == 0)
		{
			Response.Write("Không tìm thấy bài thi -------.");
			Response.Write(" <a href=\"StudentPortal.aspx\">Bấm vào đây để quay lại</a>.");
			Response.Write("</body></html>");
			table.Clear();
			table.Dispose();
			db.CloseConn();
			Response.End();
		}
		else
		{
			table.Clear();
			table.Dispose();
		}

		// A tester row matches only while time remains, the student is not forbidden and
		// entrance_locked is 0. The update below sets entrance_locked to 1, so any later load of this
		// page finds no row and is refused. This is what admits the student only once.
		table = db.OpenRS("select * from PBT_Tester where pbt_id = '" + pbtIdText + "' and std_id = '" + stdId + "' and time_left > 0 and (forbidden is null or forbidden = 0) and entrance_locked=0;");
		if (table.Rows.Count > 0)
		{
			DataRow tester = table.Rows[0];
			answers = tester["answerOfTester"].ToString();
			timeLeft = int.Parse(tester["time_left"].ToString());
			pbTqId = tester["pb_TQID"].ToString();
			// An empty n_login counts as a first login (1); otherwise the stored count goes up by
			// one, so 2 becomes 3.
			int loginCount = tester["n_login"].ToString() == "" ? 1 : int.Parse(tester["n_login"].ToString()) + 1;
			testPartId = tester["test_part_id"].ToString();
			testPartTimeLeft = tester["test_part_time_left"].ToString();
			table.Clear();
			table.Dispose();
			// test_time is stamped only while n_login is still 0 or null. This must run before the
			// next update, which raises n_login; run after it, the condition would never
			// match and the first login time would never be recorded.
			db.DoSQL("update PBT_Tester set test_time='" + DateTime.Now + "' where pbt_id = " + pbtIdText + " and std_id = " + stdId + " and (n_login = 0 or n_login is null);");
			// Records the client address and the new login count, and sets entrance_locked, which
			// closes the row to the query above.
			db.DoSQL("update PBT_Tester set  client_ip = '" + Request.ServerVariables["REMOTE_ADDR"] + "', n_login=" + loginCount.ToString() + ", entrance_locked=1 where pbt_id = " + pbtIdText + " and std_id = " + stdId);
		}
		else
		{
			// Also reached on a second load after admission, because entrance_locked is now 1, and
			// when time has run out or the student is forbidden.
			Response.Write("Không tìm thấy bài thi -------.");
			Response.Write(" <a href=\"StudentPortal.aspx\">Bấm vào đây để quay lại</a>.");
			Response.Write("</body></html>");
			table.Clear();
			table.Dispose();
			db.CloseConn();
			Response.End();
		}

		// Assumes the student row exists; an empty result would make the row access throw.
		table = db.OpenRS("select * from Student where std_id = " + stdId);
		string userName = table.Rows[0]["std_username"].ToString();
		string fullName = table.Rows[0]["std_lastname"].ToString() + " " + table.Rows[0]["std_firstname"].ToString();
		table.Clear();
		table.Dispose();

		writer.Write(stdId);
		writer.Write("\"/>\r\n\t\t    <input type=\"hidden\" id=\"pbt_id\" value=\"");
		writer.Write(pbtIdText);
		writer.Write("\"/>\t    \r\n\t\t");

		// Loads the test linked to the tester's question set. Only the first row's tq_id is used
		// for every later query.
		table = db.OpenRS("Select * from TestQuestion where tq_id in (select tq_id from PB_TQ where pb_TQID = " + pbTqId + ")");
		if (table.Rows.Count == 0)
		{
			table.Clear();
			table.Dispose();
			db.CloseConn();
			Response.Write("Không tìm thấy bài thi.");
			Response.Write(" <a href=\"StudentPortal.aspx\">Bấm vào đây để quay lại</a>.");
			Response.Write("</body></html>");
			Response.End();
		}
		tqId = table.Rows[0]["tq_id"].ToString();

		// The user name, full name and all titles go through the HTML codec before being written.
		HtmlCodec codec = new HtmlCodec();
		writer.Write("\r\n\t\t<span style=\"position:fixed; top:1px; left:10px; font-size:16px; font-weight:bold;\">");
		writer.Write(codec.Encode(userName));
		writer.Write(" - ");
		writer.Write(codec.Encode(fullName));
		writer.Write(codec.Encode(table.Rows[0]["tq_title"].ToString().ToUpper()));
		table.Clear();
		table.Dispose();

		// Reused for every question. Indices 1 to 4 hold the solution and the three mix fields and
		// are overwritten each time; no other index is assigned.
		string[] choices = new string[6];
		int questionNo = 0;
		// "-1" means no group block has been opened yet, so the first group does not write a
		// closing div first.
		string currentGroupId = "-1";
		string groupSelective = "0";
		string partId = "-1";
		DataTable groups = null;
		DataTable timing = null;
		// Counts only the parts actually rendered, so the first non-empty part gets the
		// preparation wording and later ones get the break wording.
		int partCount = 0;

		// Rows come sorted by group order, then part order, so all parts of one group are
		// adjacent. The group-change test below depends on this: with another order, a group would
		// open more than once.
		DataTable parts = db.OpenRS("select *, (select top 1 rfg_title  from TQReqFormatGroup where tq_id = " + tqId
			+ " and rfg_id = TQReqFormat.rfg_id) as rfg_title, (select top 1 rfg_order from TQReqFormatGroup where tq_id = " + tqId
			+ " and rfg_id = TQReqFormat.rfg_id) as rfg_order, (select top 1 rfg_selective from TQReqFormatGroup where tq_id = " + tqId
			+ " and rfg_id = TQReqFormat.rfg_id) as rfg_selective from TQReqFormat where tq_id = " + tqId
			+ " order by rfg_order, rf_order");

		// Each part loads its ungrouped questions and its question groups. A part with neither is
		// skipped before it can open a group block or count as a part.
		for (int partIndex = 0; partIndex < parts.Rows.Count; partIndex++)
		{
			DataRow part = parts.Rows[partIndex];
			// Ungrouped questions are those with qgroup_id -1 that appear in the tester's question
			// set, listed in the set's display order.
			table = db.OpenRS("Select TQQuestion.question_id, question_problem, question_solution, question_mix1, question_mix2, question_mix3, question_mix4, question_type, question_video, permutation, rf_id  from TQQuestion inner join PB_TQ_Question on TQQuestion.question_id = PB_TQ_Question.question_id  and TQQuestion.qgroup_id = -1 and TQQuestion.rf_id = "
				+ part["rf_id"] + " and TQQuestion.tq_id = " + tqId + " and  PB_TQ_Question.pb_TQID = " + pbTqId + " order by PB_TQ_Question.display_order");
			groups = db.OpenRS("Select TQQGroup.qgroup_id as qgroup_id, qgroup_text, qgroup_img, rf_id  from PB_TQ_QGroup inner join TQQGroup on PB_TQ_QGroup.qgroup_id  = TQQGroup.qgroup_id  and TQQGroup.tq_id = "
				+ tqId + " and PB_TQ_QGroup.pb_TQID = " + pbTqId + " and TQQGroup.rf_id = " + part["rf_id"] + " order by PB_TQ_QGroup.display_order");

			if (table.Rows.Count == 0 && groups.Rows.Count == 0)
			{
				continue;
			}

			// Runs on the first non-empty part and whenever the group changes. It closes the
			// previous group's div, writes the selective flag and the title, and registers a new
			// sec_part entry whose slot 0 holds the group id and slot 1 a part counter.
			if (currentGroupId != part["rfg_id"].ToString())
			{
				if (currentGroupId != "-1")
				{
					writer.Write("\t</div> ");
				}
				currentGroupId = part["rfg_id"].ToString();
				groupSelective = part["rfg_selective"].ToString();
				writer.Write("\r\n\t\t\t\t    <input type=\"hidden\" id=\"rfg_");
				writer.Write(currentGroupId);
				writer.Write("_selective\" value=\"");
				writer.Write(groupSelective);
				writer.Write("\" />\r\n\t\t\t\t    ");
				// For a selective group the page sets noptions to 2, and each part later gets a
				// radio choice and a pause notice about picking one part.
				if (groupSelective == "1")
				{
					writer.Write("\r\n\t\t\t\t        <script type=\"text/javascript\"> noptions = 2; </script>\r\n\t\t\t\t    ");
				}
				writer.Write("\r\n\t\t\t\t\t<span class=\"untaken_part_group\" id=\"rfg_");
				writer.Write(currentGroupId);
				writer.Write("_title\"> \r\n\t\t\t\t\t\t\t");
				writer.Write(codec.Encode(part["rfg_title"].ToString().ToUpper()));
				writer.Write(" \r\n\t\t\t\t\t</span><br/>\r\n\t\t\t\t\t<script type=\"text/javascript\">\r\n\t\t\t\t\t\tsec_c = sec_c + 1; //khoi moi, bat dau tu 1\r\n\t\t\t\t\t\tsec_part[sec_c] = new Array();\r\n\t\t\t\t\t\tsec_part[sec_c][0] = ");
				writer.Write(currentGroupId);
				writer.Write("; //ma khoi\r\n\t\t\t\t\t\tsec_part[sec_c][1] = 0; //so phan thuoc khoi\r\n\t\t\t\t\t</script>\r\n\t\t\t\t\t<div id=\"rfg_");
				writer.Write(currentGroupId);
				writer.Write("\">\r\n\t\t\t\t");
			}

			partCount++;
			partId = part["rf_id"].ToString();
			string partOrdinal = "đầu tiên";
			string pauseKind = "chuẩn bị";
			if (partCount > 1)
			{
				partOrdinal = "tiếp theo";
				pauseKind = "giải lao";
			}
			// Each part pushes two ids into the current sec_part entry: first the negated id,
			// which names the pause screen (rf_-id), then the positive id, which names the
			// question block (rf_id).
			writer.Write("\r\n                <script type=\"text/javascript\">\r\n\t\t\t\t\t\tsec_part[sec_c][1]++; //phan thi gia moi\r\n\t\t\t\t\t\tsec_part[sec_c][sec_part[sec_c][1]+1] = -");
			writer.Write(partId);
			writer.Write(";\r\n\t\t\t\t</script>\r\n\t\t\t\t<input type=\"hidden\" id=\"rf_-");
			writer.Write(partId);
			writer.Write("_timming\" value=\"");
			// The hidden pause timing holds the raw setting, while the text shown to the student
			// uses transitionSeconds. A setting of 2 stores 2 but displays 120 seconds.
			writer.Write(ConfigurationManager.AppSettings["partTransitionTime"]);
			writer.Write("\"/>\r\n\t\t\t\t<span class=\"untaken_part\" id=\"rf_-");
			writer.Write(partId);
			writer.Write("_title\"></span>\r\n\t\t\t\t");

			int transitionSeconds = int.Parse(ConfigurationManager.AppSettings["partTransitionTime"].ToString()) * 60;
			if (groupSelective == "1")
			{
				writer.Write("\r\n\t\t\t\t    <span class=\"untaken_part\" id=\"rf_-");
				writer.Write(partId);
				writer.Write("_link\" style=\"display:none;\"></span>\r\n\t\t\t\t    <div id=\"rf_-");
				writer.Write(partId);
				writer.Write("\" style=\"display:none; width:100%; height:5px;  padding-left:10px; padding-right:10px; position:absolute; top:0px; left:0px; background-color:#ffffff;\" >\r\n\t\t\t\tBạn có ");
				writer.Write(transitionSeconds);
				writer.Write(" giây giải lao và lựa chọn một trong các phần thi dưới đây. Nếu sau ");
				writer.Write(transitionSeconds);
				writer.Write(" giây, bạn vẫn chưa lựa chọn phần nào, ");
				writer.Write(codec.Encode(part["rf_title"].ToString().ToUpper()));
				writer.Write(" sẽ tự động được chọn.\r\n\t\t\t\t    </div>\r\n\t\t\t\t");
			}
			else
			{
				writer.Write("\r\n\t\t\t\t    <div id=\"rf_-");
				writer.Write(partId);
				writer.Write("\" style=\"display:none; width:100%; height:100%;  padding-left:10px; padding-right:10px; position:absolute; top:0px; left:0px; background-color:#ffffff; text-align:center;\">\r\n\t\t\t\t    <br />Bạn có ");
				writer.Write(transitionSeconds);
				writer.Write(" giây ");
				writer.Write(pauseKind);
				writer.Write(" trước khi vào phần thi ");
				writer.Write(partOrdinal);
				writer.Write(".<br />Nếu đã sẵn sàng, bạn có thể bấm nút &quot;Vào ngay&quot; dưới đây để vào phần thi ");
				writer.Write(partOrdinal);
				writer.Write(" ngay lập tức.\r\n\t\t\t\t    <br />\r\n\t\t\t\t    <button type=\"button\" onclick=\"javascript:displayPartSelection();\" class=\"btn  btn-info\">Vào ngay</button>\r\n\t\t\t\t    </div>\r\n\t\t\t\t");
			}
			writer.Write("\r\n                <script type=\"text/javascript\">\r\n\t\t\t\t\t\tsec_part[sec_c][1]++; //phan moi\r\n\t\t\t\t\t\tsec_part[sec_c][sec_part[sec_c][1]+1] = ");
			writer.Write(partId);
			writer.Write(";\r\n\t\t\t\t</script>\r\n            ");

			// A part's duration is written to its hidden timing input and its title only when a
			// TQ_Timming row exists; otherwise both are left out.
			timing = db.OpenRS("select duration from TQ_Timming where tq_id = " + tqId + " and rf_id = " + partId);
			if (timing.Rows.Count > 0)
			{
				writer.Write("\r\n\t\t\t\t\t<input type=\"hidden\" id=\"rf_");
				writer.Write(partId);
				writer.Write("_timming\" value=\"");
				writer.Write(timing.Rows[0]["duration"]);
				writer.Write("\"/>\r\n\t\t");
			}
			writer.Write("\r\n\t\t\t\t<span class=\"untaken_part\" id=\"rf_");
			writer.Write(partId);
			writer.Write("_title\">&nbsp;&nbsp;\r\n\t\t\t\t\t");
			writer.Write(codec.Encode(part["rf_title"].ToString().ToUpper()));
			writer.Write("\r\n\t\t\t\t\t");
			writer.Write(timing.Rows.Count > 0 ? "(" + timing.Rows[0]["duration"].ToString() + "  PHÚT)" : "");
			writer.Write("\r\n\t\t\t\t</span>\r\n\t\t\t\t");
			// In a selective group the part also gets a hidden radio entry and a hidden enter
			// button, both with ids built from rf_ and the part id.
			if (groupSelective == "1")
			{
				writer.Write("\r\n\t\t\t\t    <span  id=\"rf_");
				writer.Write(partId);
				writer.Write("_link\" style=\"display:none;\">&nbsp;&nbsp;\r\n\t\t\t\t        <input type=\"radio\" name=\"selectOptionalPart\" onclick=\"selectOptionalPart('rf_");
				writer.Write(partId);
				writer.Write("');\" />\r\n\t\t\t\t        <label>\r\n\t\t\t\t            ");
				writer.Write(codec.Encode(part["rf_title"].ToString().ToUpper()));
				writer.Write("\r\n\t\t\t\t\t\t    ");
				writer.Write(timing.Rows.Count > 0 ? "(" + timing.Rows[0]["duration"].ToString() + " PHÚT)" : "");
				writer.Write("\r\n\t\t\t\t        </label><br />&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;\r\n\t\t\t\t        <button id=\"rf_");
				writer.Write(partId);
				writer.Write("_button\" onclick=\"selectPart('rf_");
				writer.Write(partId);
				writer.Write("');\" style=\"display:none;\" class=\"btn btn-info\">VÀO PHẦN THI ");
				writer.Write(codec.Encode(part["rf_title"].ToString().ToUpper()));
				writer.Write("</button>\r\n\t\t\t\t     </span>\r\n\t\t\t\t");
			}
			writer.Write("\r\n\t\t\t\t\r\n\t\t\t\t<br/>\r\n\t\t\t\t");
			timing.Clear();
			timing.Dispose();
			writer.Write("\r\n\t\t\t\t<div id=\"rf_");
			writer.Write(partId);
			writer.Write("\" style=\"display:none; width:100%; height:100%; padding-left:10px; padding-right:10px; position:absolute; top:0px; left:0px; background-color:#ffffff;\">\r\n\t\t\t");

			// Index -1 renders the ungrouped questions already loaded into table at the top of this
			// part. Each later index first replaces table with the questions of one group. The
			// question loop below always reads whatever table currently holds.
			for (int groupIndex = -1; groupIndex < groups.Rows.Count; groupIndex++)
			{
				if (groupIndex == -1)
				{
					writer.Write("\r\n                    <table><tr><td valign=\"top\" style=\"width:0px;\">\r\n              ");
				}
				else
				{
					DataRow group = groups.Rows[groupIndex];
					// Counts all questions of the group in the test, without the question-set join
					// used to list them. This count sets only the number range shown in the
					// header.
					DataTable countTable = db.OpenRS("Select count(*) as num from TQQuestion where tq_id = " + tqId + " and qgroup_id = " + group["qgroup_id"]);
					int groupSize = int.Parse(countTable.Rows[0]["num"].ToString());
					countTable.Clear();
					countTable.Dispose();
					writer.Write("\t<table><tr><td valign=\"top\" style=\"width:440px; background-color:#DFDFFF; padding-left:5px; padding-right:5px;\">\r\n\t\t\t\t\t\t<div id=\"qgroup_text_");
					writer.Write(group["qgroup_id"]);
					writer.Write("\" ");
					// A group with media gets a fixed-position text block and an iframe to
					// MediaWelcome.aspx with the file name and play_once=1.
					if (group["qgroup_img"].ToString().Length > 0)
					{
						writer.Write(" style=\"position:fixed;width:440px;\" ");
					}
					writer.Write(">\r\n\t\t\t\t\t\t\t<i><br/>Câu ");
					// The header range follows the same shift of 40 past 140 as each question.
					// With questionNo 150 and groupSize 3 it reads 111 - 113.
					writer.Write(questionNo + 1 <= 140 ? questionNo + 1 : questionNo + 1 - 40);
					writer.Write(groupSize <= 1 ? "" : " - " + (questionNo + groupSize <= 140 ? questionNo + groupSize : questionNo + groupSize - 40).ToString());
					writer.Write(":</i>\r\n\t\t\t\t\t\t\t");
					writer.Write(group["qgroup_text"]);
					writer.Write(" \r\n\t\t\t\t        ");
					if (group["qgroup_img"].ToString().Length > 0)
					{
						writer.Write("\r\n\t\t\t\t\t\t\t<br/>\r\n\t\t\t\t\t\t\t<iframe name=\"rf_");
						writer.Write(partId);
						writer.Write("_media\" scrolling=\"no\" frameborder=\"0\" width=\"430px\" height=\"360px\" src=\"MediaWelcome.aspx?filename=");
						writer.Write(group["qgroup_img"]);
						writer.Write("&play_once=1\"></iframe>\r\n\t\t\t\t\t\t");
					}
					writer.Write("\r\n\t\t\t\t\t\t</div>\r\n\t\t\t\t\t");
					table = db.OpenRS("Select TQQuestion.question_id, question_problem, question_solution, question_mix1, question_mix2, question_mix3, question_video, question_type, permutation from TQQuestion inner join PB_TQ_Question on TQQuestion.question_id = PB_TQ_Question.question_id where TQQuestion.qgroup_id = "
						+ group["qgroup_id"].ToString() + " and TQQuestion.tq_id = " + tqId + " and  PB_TQ_Question.pb_TQID = " + pbTqId + " order by PB_TQ_Question.display_order");
				}
				writer.Write("\r\n            </td><td valign=\"top\" style=\"padding-left:5px; padding-right:5px;\"><table>\r\n            ");

				for (int questionIndex = 0; questionIndex < table.Rows.Count; questionIndex++)
				{
					DataRow question = table.Rows[questionIndex];
					// Incremented before use, so numbers start at 1. After the loop it equals the
					// number of questions rendered.
					questionNo++;
					// From question 141 on, the displayed number is 40 less than the running
					// count, so question 141 is shown as 101. The answer sheet below applies
					// the same rule so both numberings match. questionNo itself stays sequential
					// and is used for every element id.
					int displayNo = questionNo <= 140 ? questionNo : questionNo - 40;
					choices[1] = question["question_solution"].ToString();
					choices[2] = question["question_mix1"].ToString();
					choices[3] = question["question_mix2"].ToString();
					choices[4] = question["question_mix3"].ToString();
					string questionType = question["question_type"].ToString();

					if (questionType.CompareTo("QT_ONEFOURTH") == 0)
					{
						// The permutation is read as four decimal digits, and digit k picks which
						// choice fills slot k. For 3142: A = choices[3]; 3142 % 1000 = 142, 142 /
						// 100 = 1 gives B = choices[1]; 142 % 100 = 42, 42 / 10 = 4 gives C =
						// choices[4]; 42 % 10 = 2 gives D = choices[2].
						int permutation = int.Parse(question["permutation"].ToString());
						int originalPermutation = permutation;
						// When all three distractors are blank once &nbsp; is removed, the
						// solution is also replaced by the placeholder. Otherwise it would be the
						// only filled option among the four.
						if (choices[2].Replace("&nbsp;", "").Trim().Length == 0 && choices[3].Replace("&nbsp;", "").Trim().Length == 0 && choices[4].Replace("&nbsp;", "").Trim().Length == 0)
						{
							choices[1] = "-----";
							choices[2] = "-----";
							choices[3] = "-----";
							choices[4] = "-----";
						}
						string problem = question["question_problem"].ToString();
						writer.Write("\r\n\t\t\t\t\t\t\t\t\t\t  <tr> \r\n\t\t\t\t\t\t\t\t\t\t\t<td valign=\"top\" width=\"65\"><span id=\"qlink");
						writer.Write(questionNo);
						writer.Write("\"><b>Câu ");
						writer.Write(displayNo);
						writer.Write(".</b></span><input type=\"hidden\" name=\"question_group\" value=\"rf_");
						writer.Write(partId);
						writer.Write("\"/></td>\r\n\t\t\t\t\t\t\t\t\t\t\t<td  valign=\"top\">\r\n\t\t\t\t\t\t\t\t\t\t\t\t");
						// A problem that is just "-" once &nbsp; is removed is not printed at all.
						writer.Write(problem.Replace("&nbsp;", "").Trim().CompareTo("-") != 0 ? "<b>" + problem + "</b>" : "");
						// Every option row calls SelectAnswer with the running question number and
						// its letter. The radio buttons share the name radio plus that number, so
						// only one can be chosen.
						writer.Write("\r\n\t\t\t\t\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t\t\t\t  </tr>\r\n\t\t\t\t\t\t\t\t\t\t  <tr  onclick=\"javascript:SelectAnswer(");
						writer.Write(questionNo);
						writer.Write(", 'A');\"> \r\n\t\t\t\t\t\t\t\t\t\t\t<td valign=\"top\" align=\"center\">\r\n\t\t\t\t\t\t\t\t\t\t\t<label id=\"label");
						writer.Write(questionNo);
						writer.Write("a\">(A)</label>\r\n\t\t\t\t\t\t\t\t\t\t\t<input type=\"radio\" name=\"radio");
						writer.Write(questionNo);
						writer.Write("\" />\r\n\t\t\t\t\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t\t\t\t\t<td valign=\"top\"><span id=\"span");
						writer.Write(questionNo);
						writer.Write("a\" style=\"background-color:#FFFFFF; cursor:pointer;\">\r\n\t\t\t\t\t\t\t\t\t\t\t\t");
						writer.Write(JaldeloriTest.replaceWildCard(choices[permutation / 1000], originalPermutation));
						writer.Write("</span>\r\n\t\t\t\t\t\t\t\t\t\t\t </td>\r\n\t\t\t\t\t\t\t\t\t\t  </tr>\r\n\t\t\t\t\t\t\t\t\t\t  <tr onclick=\"javascript:SelectAnswer(");
						writer.Write(questionNo);
						writer.Write(", 'B');\"> \r\n\t\t\t\t\t\t\t\t\t\t\t<td valign=\"top\" align=\"center\">\r\n\t\t\t\t\t\t\t\t\t\t\t<label id=\"label");
						writer.Write(questionNo);
						writer.Write("b\">(B)</label>\r\n\t\t\t\t\t\t\t\t\t\t\t<input type=\"radio\" name=\"radio");
						writer.Write(questionNo);
						writer.Write("\" />\r\n\t\t\t\t\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t\t\t\t\t<td valign=\"top\"><span id=\"span");
						writer.Write(questionNo);
						writer.Write("b\" style=\"background-color:#FFFFFF; cursor:pointer;\">\r\n\t\t\t\t\t\t\t\t\t\t\t\t");
						permutation %= 1000;
						writer.Write(JaldeloriTest.replaceWildCard(choices[permutation / 100], originalPermutation));
						writer.Write("</span>\r\n\t\t\t\t\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t\t\t\t  </tr>\r\n\t\t\t\t\t\t\t\t\t\t  ");
						permutation %= 100;
						writer.Write("\r\n\t\t\t\t\t\t\t\t\t\t  <tr onclick=\"javascript:SelectAnswer(");
						writer.Write(questionNo);
						writer.Write(", 'C');\" style=\"display:");
						// Only rows C and D have their CSS display value set from displayDecision
						// on the chosen text. Rows A and B are always shown.
						writer.Write(JaldeloriTest.displayDecision(choices[permutation / 10]));
						writer.Write("\"> \r\n\t\t\t\t\t\t\t\t\t\t\t<td valign=\"top\" align=\"center\">\r\n\t\t\t\t\t\t\t\t\t\t\t<label id=\"label");
						writer.Write(questionNo);
						writer.Write("c\">(C)</label>\r\n\t\t\t\t\t\t\t\t\t\t\t<input type=\"radio\" name=\"radio");
						writer.Write(questionNo);
						writer.Write("\" />\r\n\t\t\t\t\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t\t\t\t\t<td valign=\"top\"><span id=\"span");
						writer.Write(questionNo);
						writer.Write("c\" style=\"background-color:#FFFFFF; cursor:pointer;\">\r\n\t\t\t\t\t\t\t\t\t\t\t\t");
						writer.Write(JaldeloriTest.replaceWildCard(choices[permutation / 10], originalPermutation));
						writer.Write("</span>\r\n\t\t\t\t\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t\t\t\t  </tr>\r\n\t\t\t\t\t\t\t\t\t\t  ");
						permutation %= 10;
						writer.Write("\r\n\t\t\t\t\t\t\t\t\t\t  <tr onclick=\"javascript:SelectAnswer(");
						writer.Write(questionNo);
						writer.Write(", 'D');\" style=\"display:");
						writer.Write(JaldeloriTest.displayDecision(choices[permutation]));
						writer.Write("\"> \r\n\t\t\t\t\t\t\t\t\t\t\t<td valign=\"top\" align=\"center\">\r\n\t\t\t\t\t\t\t\t\t\t\t<label id=\"label");
						writer.Write(questionNo);
						writer.Write("d\">(D)</label>\r\n\t\t\t\t\t\t\t\t\t\t\t<input type=\"radio\" name=\"radio");
						writer.Write(questionNo);
						writer.Write("\" />\r\n\t\t\t\t\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t\t\t\t\t<td valign=\"top\"><span id=\"span");
						writer.Write(questionNo);
						writer.Write("d\" style=\"background-color:#FFFFFF; cursor:pointer;\">\r\n\t\t\t\t\t\t\t\t\t\t\t\t");
						writer.Write(JaldeloriTest.replaceWildCard(choices[permutation], originalPermutation));
						writer.Write("</span>\r\n\t\t\t\t\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t\t\t\t  </tr>\r\n\t");
					}
					else if (questionType.CompareTo("QT_THESIS") == 0)
					{
						string number = questionNo.ToString();
						Response.Write("<tr>");
						Response.Write("<td valign=\"top\" width=\"65\">");
						Response.Write("<span id=\"qlink" + number + "\"><b>Câu " + displayNo.ToString() + ".</b></span>");
						Response.Write("<input type=\"hidden\" name=\"question_group\" value=\"rf_" + partId + "\"/>");
						Response.Write("</td>");
						Response.Write("<td  valign=\"top\">");
						Response.Write(question["question_problem"]);
						Response.Write("<br/>");
						// The solution is lowercased and stripped of &nbsp; only to choose the
						// answer input. Braces at both ends, as in {paris}, give a one-line text
						// box; exactly [video] gives a record button and a hidden iframe; anything
						// else gives a textarea.
						string solution = question["question_solution"].ToString().ToLower().Replace("&nbsp;", "").Trim();
						if (solution.Length > 0 && solution[0] == '{' && solution[solution.Length - 1] == '}')
						{
							Response.Write("<input type=\"text\" id=\"shortAnswer" + number + "\" style=\"width:500px;\" onkeyup=\"shortAnswer(" + number + ", this.value);\" onmouseover=\"shortAnswer(" + number + ", this.value);\" />");
						}
						else if (solution == "[video]")
						{
							Response.Write("<span style=\"font-weight:bold;\">");
							Response.Write("Hãy bấm vào nút Ghi âm dưới đây rồi phát biểu trả lời của bạn.");
							Response.Write("<br/>Có thể thực hiện ghi âm lại nếu bạn chưa hài lòng với ghi âm lần trước.");
							Response.Write("</span>");
							Response.Write("<br/>");
							Response.Write("<input type=\"button\"");
							Response.Write(" id=\"videoanswerbtn" + number + "\"");
							Response.Write(" onclick=\"videoAnswer(");
							Response.Write(number);
							Response.Write(",");
							Response.Write(question["question_id"].ToString());
							Response.Write(",");
							Response.Write(tqId);
							Response.Write(",");
							Response.Write(pbTqId);
							Response.Write(");\"");
							Response.Write(" value=\"Ghi âm\"");
							Response.Write("/>");
							Response.Write("<iframe");
							Response.Write(" id=\"videoanswer" + number + "\"");
							Response.Write(" style=\"display:none; border:none;\"");
							Response.Write(">");
							Response.Write("</iframe>");
						}
						else
						{
							Response.Write("<span style=\"font-weight:bold;\">");
							Response.Write("Nhập trả lời vào ô soạn thảo dưới đây rồi bấm nút Ghi nhận");
							Response.Write("<br/>");
							Response.Write("ở góc dưới phải của ô soạn thảo để lưu trả lời.");
							Response.Write("</span>");
							Response.Write("<br/>");
							Response.Write("<textarea id=\"textanswer" + number + "\"");
							Response.Write(" onkeyup=\"typingAnswer(" + number + ");\"");
							Response.Write(" style=\"width:400px;height:300px;\"");
							Response.Write(">");
							Response.Write("</textarea>");
							Response.Write("<input type=\"button\"");
							Response.Write(" id=\"textanswerbtn" + number + "\"");
							Response.Write(" value=\"Ghi nhận\"");
							Response.Write(" onclick=\"textAnswer(");
							Response.Write(number);
							Response.Write(",");
							Response.Write(question["question_id"].ToString());
							Response.Write(",");
							Response.Write(tqId);
							Response.Write(",");
							Response.Write(pbTqId);
							Response.Write(");\"");
							Response.Write(" style=\"position:relative; bottom:5px;right:75px; \"");
							// The save button starts out disabled.
							Response.Write(" disabled");
							Response.Write("/>");
						}
						Response.Write("</td></tr>");
					}
					else
					{
						// Handles every other type. The solution holds parts split on #####: index
						// 0 is the question stem, 1 to itemCount are the items, and the next
						// categoryCount entries are categories. The first two mix fields must
						// parse as integers, and the permutation is a comma list of item indexes
						// giving display order.
						string[] items = choices[1].Split(new string[] { "#####" }, StringSplitOptions.None);
						int itemCount = int.Parse(choices[2]);
						int categoryCount = int.Parse(choices[3]);
						string[] order = question["permutation"].ToString().Split(new string[] { "," }, StringSplitOptions.None);
						int lastColumn = itemCount + categoryCount;
						writer.Write("\r\n\t\t\t\t\t\t\t\t<tr> \r\n\t\t\t\t\t\t\t\t\t<td valign=\"top\" width=\"65\"><span id=\"qlink");
						writer.Write(questionNo);
						writer.Write("\"><b>Câu ");
						writer.Write(displayNo);
						writer.Write(".</b></span><input type=\"hidden\" name=\"question_group\" value=\"rf_");
						writer.Write(partId);
						writer.Write("\"/></td>\r\n\t\t\t\t\t\t\t\t\t<td  valign=\"top\"> ");
						writer.Write(items[0]);
						writer.Write("</td>\r\n\t\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t\t\t\t<td style=\"padding-left:55px\" colspan=\"2\">\r\n\t\t\t\t\t\t\t\t\t\t<table style=\"border-collapse:collapse;\" id=\"catq");
						writer.Write(questionNo);
						writer.Write("\" cellpadding=\"4\" >\r\n\t\t\t\t\t\t\t\t\t\t");

						if (questionType.CompareTo("QT_CATEGORY") == 0)
						{
							writer.Write("\r\n\t\t\t\t\t\t\t\t\t\t\t<tr><td></td><td></td>\r\n\t\t\t\t\t\t\t\t\t\t\t");
							// With itemCount 3 and categoryCount 2, the header cells are items[4]
							// and items[5], and each item row gets two clickable cells that call
							// SelectOptCat with item (1-based), category, and both counts.
							for (int column = itemCount + 1; column <= lastColumn; column++)
							{
								writer.Write("\r\n\t\t\t\t\t\t\t\t\t\t\t\t<td align=\"center\" style=\"border-bottom:solid 1px #000000; border-top:solid 1px #000000; border-left:solid 1px #000000; border-right:solid 1px #000000;\"><b>");
								writer.Write(items[column]);
								writer.Write("</b></td>\r\n\t\t\t\t\t\t\t\t\t\t\t");
							}
							writer.Write("\r\n\t\t\t\t\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t\t\t\t\t\t");
							for (int item = 0; item <= itemCount - 1; item++)
							{
								writer.Write("\r\n\t\t\t\t\t\t\t\t\t\t\t\t<tr><td>");
								writer.Write(OptionLetters[item]);
								writer.Write(".&nbsp;</td><td style=\"padding-right:30px\">");
								writer.Write(items[int.Parse(order[item])]);
								writer.Write("</td>\r\n\t\t\t\t\t\t\t\t\t\t\t\t");
								for (int category = 1; category <= categoryCount; category++)
								{
									writer.Write("\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t <td align=center style='border-bottom:solid 1px #000000; border-top:solid 1px #000000; border-left:solid 1px #000000; border-right:solid 1px #000000; cursor:pointer;' onclick=\"javascript:SelectOptCat(");
									writer.Write(questionNo);
									writer.Write(", ");
									writer.Write(item + 1);
									writer.Write(", ");
									writer.Write(category);
									writer.Write(", ");
									writer.Write(itemCount);
									writer.Write(", ");
									writer.Write(categoryCount);
									writer.Write(");\">&nbsp;</td>\r\n\t\t\t\t\t\t\t\t\t\t\t\t");
								}
								writer.Write("\r\n\t\t\t\t\t\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t\t\t\t\t\t");
							}
						}
						else if (questionType.CompareTo("QT_MULTISELECTION") == 0)
						{
							for (int item = 0; item <= itemCount - 1; item++)
							{
								// The click handler and the label and span ids use the 0-based
								// item position, while the text comes from the permuted index.
								writer.Write("\r\n\t\t\t\t\t\t\t\t\t\t\t\t<tr onclick=\"javascript:MultiSelectOpt(");
								writer.Write(questionNo);
								writer.Write(", ");
								writer.Write(item);
								writer.Write(");\" style=\"cursor:pointer;\"><td><label id=\"label");
								writer.Write(questionNo);
								writer.Write("_");
								writer.Write(item);
								writer.Write("\">");
								writer.Write(OptionLetters[item]);
								writer.Write("</label>.&nbsp;</td><td><span id=\"span");
								writer.Write(questionNo);
								writer.Write("_");
								writer.Write(item);
								writer.Write("\">");
								writer.Write(items[int.Parse(order[item])]);
								writer.Write("</span></td></tr>\r\n\t\t\t\t\t\t\t\t\t\t\t");
							}
						}
						else if (questionType.CompareTo("QT_MATCHING") == 0)
						{
							// The option list and the legend are built once in permuted order and
							// reused by every row's select. Option values are letters, and the
							// first option is empty.
							string legend = "";
							string options = "<option value=''></option>";
							for (int item = 0; item <= itemCount - 1; item++)
							{
								string text = items[int.Parse(order[item])];
								options = options + "<option value='" + OptionLetters[item] + "'>" + OptionLetters[item] + ". " + text + "</option>";
								legend = legend + OptionLetters[item] + ".&nbsp;" + text + "<br/>";
							}
							writer.Write("\r\n\t\t\t\t\t\t\t\t\t\t\t\t<tr><td colspan=\"3\" valign=\"top\">\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t<table border=\"1\" bordercolor=\"#999999\" bgcolor=\"#eeeeee\" style=\"border-collapse:collapse;\" cellpadding=\"3px\"><tr><td>");
							writer.Write(legend);
							writer.Write("</td></tr></table>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t\t\t\t\t\t\t");
							for (int item = 0; item <= itemCount - 1; item++)
							{
								writer.Write("\r\n\t\t\t\t\t\t\t\t\t\t\t\t<tr><td>");
								writer.Write(item + 1);
								writer.Write(".&nbsp;</td><td style=\"padding-right:5px;\">\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t");
								// With categories, each row is labelled by the category at the
								// same position; without them, by its own number.
								if (categoryCount > 0)
								{
									writer.Write(items[itemCount + item + 1]);
								}
								else
								{
									writer.Write(item + 1);
								}
								writer.Write("</td><td style=\"padding-right:5px;\"><select id=\"sl");
								writer.Write(questionNo);
								writer.Write("_");
								writer.Write(item);
								writer.Write("\" style=\"width:200px;\" onchange=\"javascript:MatchOptCat(");
								writer.Write(questionNo);
								writer.Write(",");
								writer.Write(item);
								writer.Write(",");
								writer.Write(itemCount);
								writer.Write(");\">");
								writer.Write(options);
								writer.Write("</select></td></tr>\r\n\t\t\t\t\t\t\t\t\t\t\t\t");
							}
						}
						writer.Write("\r\n\t\t\t\t\t\t\t\t\t\t</table>\r\n\t\t\t\t\t\t\t\t\t</td>\r\n\t\t\t\t\t\t\t\t</tr>\r\n\t\t\t\t\t\t");
					}
				}
				// Disposes whichever table this iteration used: at index -1 the ungrouped list
				// loaded for the part, and later the group's list loaded above.
				table.Clear();
				table.Dispose();
				writer.Write("\r\n               </table></td></tr></table><br />\r\n                ");
			}
			groups.Clear();
			groups.Dispose();
		}
		parts.Clear();
		parts.Dispose();
		db.CloseConn();

		// Writes one hidden entry per rendered question, numbered 1 to questionNo with the same
		// shift past 140. Each entry is a link to the question's qlink anchor plus a read-only
		// a<n> field that starts as "-". NOAnswers holds the total.
		Response.Write("<div id=\"UAS\" class=\"answersheet\">");
		Response.Write("<font color=\"#999933\"><br />Trả lời<br /> của bạn<br />------</font><br/>");
		for (int sheetNo = 1; sheetNo <= questionNo; sheetNo++)
		{
			string number = sheetNo.ToString();
			Response.Write("<div id=\"question_group_" + number + "\" style=\"display:none;\">");
			Response.Write("<a href=\"#qlink" + number + "\" style=\"text-decoration:none;\" title=\"Kích chuột để chuyển đến câu này\">" + (sheetNo <= 140 ? sheetNo : sheetNo - 40).ToString() + ".</a>");
			Response.Write("<span id=\"a" + number + "_precedence\" class=\"tester-answer-precedence\"></span>");
			Response.Write("<input type=\"text\" id=\"a" + number + "\" value=\"-\"  size=\"1\" class=\"tester-answer\" readonly=\"readonly\" />");
			Response.Write("</div>");
		}
		Response.Write("<input type=\"hidden\" id=\"NOAnswers\" value=\"" + questionNo.ToString() + "\"/>");
		Response.Write("<br/>&nbsp;");
		Response.Write("</div>");
		writer.Write("\r\n</div>\r\n\t");

		Response.Write("<script type=\"text/javascript\">");
		JavaScriptCodec jsCodec = new JavaScriptCodec();
		// Reads the stored answer string one mark at a time, and each recognised mark moves on to
		// the next question. "-" leaves a question blank; A to D replay SelectAnswer; F, T, V and
		// M are followed by braced text. Any other character is skipped without counting. For
		// "A-F{x}B", question 1 gets A, 2 stays blank, 3 gets x and 4 gets B.
		int answerNo = 0;
		while (answers.Length > 0)
		{
			string mark = answers.Substring(0, 1);
			answers = answers.Substring(1);
			if (mark.CompareTo("-") == 0)
			{
				answerNo++;
			}
			else if (mark.CompareTo("A") == 0 || mark.CompareTo("B") == 0 || mark.CompareTo("C") == 0 || mark.CompareTo("D") == 0)
			{
				answerNo++;
				Response.Write("SelectAnswer(" + answerNo.ToString() + ", '" + mark + "');");
			}
			else if (mark.CompareTo("F") == 0)
			{
				answerNo++;
				string answer = ReadBracedAnswer(ref answers, mark);
				string number = answerNo.ToString();
				Response.Write("document.getElementById(\"a" + number + "_precedence\").innerHTML = \"X\";");
				Response.Write("document.getElementById(\"a" + number + "\").value = \"" + jsCodec.Encode(answer) + "\";");
				Response.Write("document.getElementById(\"a" + number + "\").style.display = \"none\";");
				// The short-answer box gets only the text inside the braces. "F{xy}" has length 5,
				// and Substring(2, 2) gives "xy"; the whole "F{xy}" goes into the answer-sheet
				// field.
				Response.Write("document.getElementById(\"shortAnswer" + number + "\").value = \"" + jsCodec.Encode(answer.Substring(2, answer.Length - 3)) + "\";");
				Response.Write("document.getElementById(\"shortAnswer" + number + "\").style.background=\"#fffd00\";");
			}
			else if (mark.CompareTo("T") == 0 || mark.CompareTo("V") == 0)
			{
				answerNo++;
				string answer = ReadBracedAnswer(ref answers, mark);
				Response.Write("document.getElementById(\"a" + answerNo.ToString() + "\").value = \"" + jsCodec.Encode(answer) + "\";");
			}
			else if (mark.CompareTo("M") == 0)
			{
				answerNo++;
				string answer = ReadBracedAnswer(ref answers, mark);
				// Closes the open script block before writing its own, then opens a new one, so
				// the final closing tag still matches.
				Response.Write("</script>");
				writer.Write("\r\n\t\t\t\t\t<script type=\"text/javascript\">\r\n\t\t\t\t\t\tdocument.getElementById(\"a");
				writer.Write(answerNo);
				writer.Write("\").value = \"");
				writer.Write(jsCodec.Encode(answer));
				writer.Write("\";\r\n\t\t\t\t\t\tmytbl = document.getElementById(\"catq");
				writer.Write(answerNo);
				writer.Write("\");\r\n\t\t\t\t\t\tif (mytbl) {\r\n\t\t\t\t\t\t\tmysas = \"");
				writer.Write(jsCodec.Encode(answer));
				writer.Write(answerNo);
				writer.Write(answerNo);
				writer.Write("_\"+(vvv-1)); \r\n\t\t\t\t\t\t\t\t\t\tif (mysel) mysel.selectedIndex = kkk+1;\r\n\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t</script>\r\n\t\t\t\t");
				Response.Write("<script type=\"text/javascript\">");
			}
		}
		Response.Write("</script>");

		writer.Write(testPartId);
		writer.Write("\";\r\n        var test_part_time_left = \"");
		writer.Write(testPartTimeLeft);
		writer.Write(timeLeft);
	}

	/// <summary>
	/// Removes characters from the front of answers up to and including the first "}", and returns
	/// them after the mark passed in. "{ab}c" with mark "T" returns "T{ab}" and leaves "c". A "}"
	/// inside the answer text ends it early. With no "}" left, Substring throws once the string is
	/// empty.
	/// </summary>
	private static string ReadBracedAnswer(ref string answers, string first)
	{
		string answer = first;
		string current = first;
		while (current.CompareTo("}") != 0)
		{
			current = answers.Substring(0, 1);
			answers = answers.Substring(1);
			answer += current;
		}
		return answer;
	}
}
