// Part of the SQL Server stand-in (see Program.cs): reads the T-SQL that GAccounting sends, and
// nothing more. A batch is a run of statements of two forms:
//   DECLARE @v int = (SELECT Value FROM IT.SystemSettings WHERE Code = 'X')
//   EXECUTE name arg, arg, ...
// where a name may be bracketed and an argument is a quoted string ('' stands for one quote), a
// number, or a variable declared earlier in the batch.
using System;
using System.Collections.Generic;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>
    /// An error reported to the client as SQL Server reports it: a number and a text.
    /// </summary>
    public class SqlError : Exception
    {
        public readonly int Number;

        public SqlError(int number, string message) : base(message)
        {
            Number = number;
        }

        public static SqlError Syntax(string near)
        {
            return new SqlError(102, "Incorrect syntax near '" + near + "'.");
        }
    }

    /// <summary>
    /// One statement: a DECLARE gives Variable the value of the setting named Name; an EXECUTE
    /// (Variable null) runs the procedure Name with Args.
    /// </summary>
    public class Statement
    {
        public string Variable;
        public string Name;
        public List<Token> Args = new List<Token>();
    }

    public enum Kind { Word, Variable, String, Number, Symbol }

    public class Token
    {
        public Kind Kind;
        public string Text;
    }

    public static class Batch
    {
        #region Parse
        /// <summary>
        /// Reads the whole batch before any of it runs, as SQL Server compiles a batch first.
        /// </summary>
        public static List<Statement> Parse(string sql)
        {
            List<Token> tokens = Tokenize(sql);
            List<Statement> statements = new List<Statement>();
            HashSet<string> declared = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            int pos = 0;
            while (pos < tokens.Count)
            {
                Statement s = new Statement();
                if (Is(tokens[pos], "DECLARE"))
                {
                    pos++;
                    s.Variable = Expect(tokens, ref pos, Kind.Variable, null).Text;
                    foreach (string word in new[] { "int", "=", "(", "SELECT", "Value", "FROM", "IT.SystemSettings", "WHERE", "Code", "=" })
                    {
                        Expect(tokens, ref pos, null, word);
                    }
                    s.Name = Expect(tokens, ref pos, Kind.String, null).Text;
                    Expect(tokens, ref pos, null, ")");
                    declared.Add(s.Variable);
                }
                else if (Is(tokens[pos], "EXECUTE"))
                {
                    pos++;
                    s.Name = Expect(tokens, ref pos, Kind.Word, null).Text;
                    while (pos < tokens.Count && (s.Args.Count > 0 ? tokens[pos].Kind == Kind.Symbol && tokens[pos].Text == "," : IsValue(tokens[pos])))
                    {
                        if (s.Args.Count > 0)
                        {
                            pos++;
                        }
                        Token arg = Expect(tokens, ref pos, null, null);
                        if (!IsValue(arg))
                        {
                            throw SqlError.Syntax(arg.Text);
                        }
                        if (arg.Kind == Kind.Variable && !declared.Contains(arg.Text))
                        {
                            throw new SqlError(137, "Must declare the scalar variable \"" + arg.Text + "\".");
                        }
                        s.Args.Add(arg);
                    }
                }
                else
                {
                    throw SqlError.Syntax(tokens[pos].Text);
                }
                statements.Add(s);
            }
            return statements;
        }

        private static bool Is(Token token, string word)
        {
            return token.Kind != Kind.String && string.Equals(token.Text, word, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsValue(Token token)
        {
            return token.Kind == Kind.String || token.Kind == Kind.Number || token.Kind == Kind.Variable;
        }

        /// <summary>
        /// The next token, which must be of the kind or the word given (where given).
        /// </summary>
        private static Token Expect(List<Token> tokens, ref int pos, Kind? kind, string word)
        {
            if (pos == tokens.Count)
            {
                throw SqlError.Syntax(tokens[pos - 1].Text);
            }
            Token token = tokens[pos++];
            if ((kind != null && token.Kind != kind) || (word != null && !Is(token, word)))
            {
                throw SqlError.Syntax(token.Text);
            }
            return token;
        }
        #endregion

        #region Tokenize
        private static List<Token> Tokenize(string sql)
        {
            List<Token> tokens = new List<Token>();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }
                if (c == '\'')
                {
                    StringBuilder text = new StringBuilder();
                    while (true)
                    {
                        i++;
                        if (i == sql.Length)
                        {
                            throw SqlError.Syntax(sql.Substring(start));
                        }
                        if (sql[i] == '\'' && (i + 1 == sql.Length || sql[i + 1] != '\''))
                        {
                            break;
                        }
                        if (sql[i] == '\'')
                        {
                            i++;
                        }
                        text.Append(sql[i]);
                    }
                    i++;
                    tokens.Add(new Token { Kind = Kind.String, Text = text.ToString() });
                }
                else if (c == '[')
                {
                    int end = sql.IndexOf(']', i);
                    if (end < 0)
                    {
                        throw SqlError.Syntax(sql.Substring(start));
                    }
                    i = end + 1;
                    tokens.Add(new Token { Kind = Kind.Word, Text = sql.Substring(start + 1, end - start - 1) });
                }
                else if (char.IsDigit(c) || (c == '-' && i + 1 < sql.Length && char.IsDigit(sql[i + 1])))
                {
                    i++;
                    while (i < sql.Length && char.IsDigit(sql[i]))
                    {
                        i++;
                    }
                    tokens.Add(new Token { Kind = Kind.Number, Text = sql.Substring(start, i - start) });
                }
                else if (char.IsLetter(c) || c == '_' || c == '@')
                {
                    i++;
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '.'))
                    {
                        i++;
                    }
                    tokens.Add(new Token { Kind = c == '@' ? Kind.Variable : Kind.Word, Text = sql.Substring(start, i - start) });
                }
                else
                {
                    i++;
                    tokens.Add(new Token { Kind = Kind.Symbol, Text = c.ToString() });
                }
            }
            return tokens;
        }
        #endregion
    }
}
